// Stand-in for 2D Toolkit (tk2d sprites, text, camera and UI items): own code written for this project from the game's calls.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    static readonly List<string> names = new List<string> { null };
    public Color color = Color.white;
    public int spriteId;

    public int GetSpriteIdByName(string name)
    {
        int i = names.IndexOf(name);
        if (i > 0) return i;
        names.Add(name);
        return names.Count - 1;
    }

    public string CurrentSpriteName { get { return spriteId > 0 && spriteId < names.Count ? names[spriteId] : null; } }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public int maxChars;
    public Color color = Color.white;
}

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1;
}

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";
    bool clicked;

    // the click is handled in the next frame's Update, as tk2d's UI manager handles input
    public void SimulateClick() { clicked = true; }

    void Update()
    {
        if (!clicked) return;
        clicked = false;
        foreach (tk2dUISoundItem s in GetComponents<tk2dUISoundItem>()) s.Click();
        if (string.IsNullOrEmpty(SendMessageOnClickMethodName)) return;
        (sendMessageTarget != null ? sendMessageTarget : gameObject).SendMessage(SendMessageOnClickMethodName);
    }
}

public class tk2dUISoundItem : MonoBehaviour
{
    public AudioClip clickButtonSound;

    internal void Click() { PlaySound(clickButtonSound); }

    protected virtual void PlaySound(AudioClip source)
    {
        if (source != null) AudioSource.PlayClipAtPoint(source, transform.position);
    }
}

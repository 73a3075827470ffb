/*
 * Debug overlay that shows BeatManager's enabled level and changes the shared static level with
 * minus and plus buttons.
 */
using UnityEngine;

public class SoundTestController : MonoBehaviour {
		
	private void OnGUI () 
	{
        // getLevel is capped at 4, so presses beyond that raise the hidden condition without
        // changing the label.
        GUI.Label(new Rect(10, 10, 100, 50), "level: " + BeatManager.getLevel());

        if (GUI.Button(new Rect(10, 60, 50, 50), "-"))
        {
            decreaseLevel();
        }

        if (GUI.Button(new Rect(10, 130, 50, 50), "+"))
        {
            increaseLevel();
        }
    }

	private void increaseLevel()
	{
        BeatManager.increaseLevel();
	}

	private void decreaseLevel()
	{
        BeatManager.decreaseLevel();
    }
}

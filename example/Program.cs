// The host that does Unity's part for this project (scenes, prefabs, frames, input): the command loop and the builders' helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static partial class Host
{
    static readonly CultureInfo IC = CultureInfo.InvariantCulture;
    static int held = -1;
    static Vector3 mousePos;

    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = IC;
        Init();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    // registers the scenes and prefabs, builds the objects that live for the whole game, opens LoadingScene
    public static void Init()
    {
        held = -1;
        RegisterScenes();
        RegisterPrefabs();
        EngineHost.Build(() =>
        {
            Add<VolumeManager>(Obj("VolumeManager"));
            var music = Obj("Music");
            var init = Add<BeatInitializer>(music);
            init.beatManager = Add<BeatManager>(music);
        });
        Application.LoadLevel("LoadingScene");
    }

    // one command line; "#" at the start or after a blank starts a comment
    public static void Command(string line)
    {
        for (int i = line.IndexOf('#'); i >= 0; i = line.IndexOf('#', i + 1))
            if (i == 0 || char.IsWhiteSpace(line[i - 1])) { line = line.Substring(0, i); break; }
        line = line.Trim();
        if (line.Length == 0) return;
        EngineHost.Out.WriteLine("> " + line);
        string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (a[0])
            {
                case "frames": Frames(int.Parse(a[1])); break;
                case "tap":
                    Vector2 p = Screen(F(a[1]), F(a[2]));
                    Touch(p, p, TouchPhase.Began); Touch(p, p, TouchPhase.Ended); break;
                case "drag":
                    Vector2 p1 = Screen(F(a[1]), F(a[2])), p2 = Screen(F(a[3]), F(a[4])), last = p1;
                    int n = int.Parse(a[5]);
                    Touch(p1, p1, TouchPhase.Began);
                    for (int i = 1; i <= n; i++) { Vector2 q = Vector2.Lerp(p1, p2, (float)i / n); Touch(q, last, TouchPhase.Moved); last = q; }
                    Touch(p2, p2, TouchPhase.Ended); break;
                case "mouse":
                    int b = int.Parse(a[2]);
                    mousePos = Screen(F(a[3]), F(a[4]));
                    bool down = a[1] == "down", up = a[1] == "up";
                    if (!down && !up && a[1] != "move") throw new ArgumentException("mouse down|move|up");
                    Input.HostSetMouse(mousePos, b, down, down || (!up && held == b), up);
                    held = down ? b : up ? -1 : held;
                    EngineHost.RunFrame(); break;
                case "key":
                    var k = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
                    Input.HostSetKey(k, true, true, false); Frames(1);
                    Input.HostSetKey(k, false, false, true); Frames(1); break;
                case "click": Click(line.Substring(6).Trim()); break;
                case "gui": GUI.HostClick(line.Substring(4).Trim()); Frames(1); break;
                case "gyro": Input.gyro.attitude = Quaternion.Euler(F(a[1]), F(a[2]), F(a[3])); break;
                case "scene": Application.LoadLevel(a[1]); break;
                case "print":
                    foreach (var t in Roots()) Print(t, 0);
                    foreach (var l in GUI.HostLabels) EngineHost.Out.WriteLine("[gui] " + l);
                    break;
                default: EngineHost.Out.WriteLine("[error] unknown command " + a[0]); break;
            }
        }
        catch (Exception e)
        {
            EngineHost.Out.WriteLine("[error] bad command: " + line + " (" + e.Message + ")");
        }
    }

    static float F(string s) { return float.Parse(s, IC); }

    static Vector2 Screen(float x, float y)
    {
        Camera c = Camera.main;
        Vector3 s = c == null ? Vector3.zero : c.WorldToScreenPoint(new Vector3(x, y, 0));
        return new Vector2(s.x, s.y);
    }

    static void Touch(Vector2 p, Vector2 last, TouchPhase ph)
    {
        Input.HostSetTouches(new Touch { position = p, deltaPosition = p - last, phase = ph, tapCount = 1 });
        Frames(1);
    }

    // frames; a held mouse button stays held until "mouse up"
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            if (held >= 0) Input.HostSetMouse(mousePos, held, false, true, false);
            EngineHost.RunFrame();
        }
    }

    // "click NAME" or "click NAME#K": the K-th (0-based) active object called NAME with a tk2dUIItem, depth-first
    static void Click(string name)
    {
        int k = 0, h = name.LastIndexOf('#');
        if (h > 0 && int.TryParse(name.Substring(h + 1), out k)) name = name.Substring(0, h);
        var found = new List<tk2dUIItem>();
        foreach (var r in Roots()) Collect(r, name, found);
        if (k >= found.Count) { EngineHost.Out.WriteLine("[error] no button " + name + (k > 0 ? "#" + k : "")); return; }
        found[k].SimulateClick();
        Frames(1);
    }

    static void Collect(Transform t, string name, List<tk2dUIItem> found)
    {
        var item = t.GetComponent<tk2dUIItem>();
        if (t.name == name && item != null && item.enabled) found.Add(item);
        foreach (Transform c in t) if (c.gameObject.activeSelf) Collect(c, name, found);
    }

    static List<Transform> Roots()
    {
        var l = new List<Transform>();
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>()) if (t.parent == null) l.Add(t);
        return l;
    }

    static void Print(Transform t, int depth)
    {
        Vector3 p = t.position, s = t.lossyScale;
        string line = new string(' ', depth * 2) + t.name + " (" + N(p.x) + ", " + N(p.y) + ") scale (" + N(s.x) + ", " + N(s.y) + ")";
        Vector3 r = t.localRotation.eulerAngles;
        if (r != Vector3.zero) line += " rotation (" + N(r.x) + ", " + N(r.y) + ", " + N(r.z) + ")";
        var tm = t.GetComponent<tk2dTextMesh>();
        if (tm != null) line += " \"" + tm.text.Replace("\n", "\\n") + "\"";
        var sp = t.GetComponent<tk2dSprite>();
        if (sp != null) line += " " + (sp.CurrentSpriteName ?? "-") + " " + Hex(sp.color.r) + Hex(sp.color.g) + Hex(sp.color.b) + " " + sp.color.a.ToString("0.00", IC);
        EngineHost.Out.WriteLine(line);
        foreach (Transform c in t) if (c.gameObject.activeSelf) Print(c, depth + 1);
    }

    static string N(float v) { return (Math.Abs(v) < 0.005f ? 0f : v).ToString("0.00", IC); }

    static string Hex(float c) { return ((int)Math.Round(c * 255)).ToString("X2"); }

    // ---- helpers of the builders ----
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

    // a private [SerializeField] field, as the inspector sets it
    static void Set(object c, string field, object value)
    {
        for (Type t = c.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(c, value); return; }
        }
        throw new MissingFieldException(c.GetType().Name, field);
    }

    static AudioClip Clip(string name) { return AudioClip.Create(name, 0.5f); }

    static Material Mat(string name) { return new Material(Shader.Find(name)); }

    static MeshRenderer Rend(GameObject g, float alpha = 1)
    {
        var r = Add<MeshRenderer>(g);
        r.sharedMaterial = Mat(g.name);
        r.sharedMaterial.color = new Color(1, 1, 1, alpha);
        return r;
    }

    static tk2dSprite Sprite(string name, GameObject parent, float x, float y, string sprite, float alpha = 1)
    {
        var s = Add<tk2dSprite>(Obj(name, parent, x, y));
        s.spriteId = s.GetSpriteIdByName(sprite);
        s.color = new Color(1, 1, 1, alpha);
        return s;
    }

    static SpriteColorAdjuster Fade(string name, GameObject parent, float x, float y, string sprite, float alpha = 0)
    {
        return Add<SpriteColorAdjuster>(Sprite(name, parent, x, y, sprite, alpha).gameObject);
    }

    static TextColorAdjuster Text(string name, GameObject parent, float x, float y, string text, float alpha = 1)
    {
        var g = Obj(name, parent, x, y);
        var t = Add<tk2dTextMesh>(g);
        t.text = text;
        t.maxChars = Math.Max(text.Length, 12);
        t.color = new Color(1, 1, 1, alpha);
        return Add<TextColorAdjuster>(g);
    }

    static SphereCollider Col(GameObject g, float radius, bool trigger = false)
    {
        var c = Add<SphereCollider>(g);
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    static Rigidbody Body(GameObject g, float mass, bool kinematic)
    {
        var b = Add<Rigidbody>(g);
        b.mass = mass;
        b.isKinematic = kinematic;
        return b;
    }

    // a tk2d button on g: click sound, then the message to target
    static GameObject UI(GameObject g, GameObject target, string method)
    {
        var i = Add<tk2dUIItem>(g);
        i.sendMessageTarget = target;
        i.SendMessageOnClickMethodName = method;
        Add<AdjustableSoundItem>(g).clickButtonSound = Clip("click");
        return g;
    }

    static GameObject Button(string name, GameObject parent, float x, float y, GameObject target, string method)
    {
        var g = Obj(name, parent, x, y);
        Sprite("Icon", g, 0, 0, "button-" + name);
        Col(g, 0.8f);
        return UI(g, target, method);
    }

    static Camera Cam(string name, bool main, GameObject parent = null, float x = 0)
    {
        var g = Obj(name, parent, x, 0, -10);
        if (main) g.tag = "MainCamera";
        var c = Add<Camera>(g);
        c.orthographicSize = 10;
        Add<tk2dCamera>(g);
        return c;
    }
}

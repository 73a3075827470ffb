// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI whose buttons the host clicks by label, written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectOffset { public int left, right, top, bottom; }
    public class GUIStyleState { public Color textColor; public Texture2D background; }
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), onHover = new GUIStyleState();
        public RectOffset padding = new RectOffset();
    }
    public sealed class GUILayoutOption { }
    public static class GUIUtility { public static int hotControl; }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static List<string> HostLabels = new List<string>();
        internal static List<string> clicks = new List<string>();
        public static void HostClick(string label) { clicks.Add(label); }
        internal static bool Press(string label)
        {
            HostLabels.Add(label);
            return clicks.Remove(label);
        }
        public static bool Button(Rect position, string text) { return Press(text); }
        public static void Label(Rect position, string text) { HostLabels.Add(text); }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            try { func(id); } catch (System.Exception e) { EngineHost.Error(e); }
            return clientRect;
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press(text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Press(text); }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
    }
}

// Stand-in for the Unity engine (UnityEngine): input that the host sets for one frame (touches, mouse, keys, gyro), written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public enum KeyCode { Escape = 27 }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
        public Vector3 rotationRate = Vector3.zero;
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static bool[] mDown = new bool[3], mHeld = new bool[3], mUp = new bool[3];
        static HashSet<KeyCode> kDown = new HashSet<KeyCode>(), kHeld = new HashSet<KeyCode>(), kUp = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static Gyroscope gyro { get; internal set; } = new Gyroscope();
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int b) { return b >= 0 && b < 3 && mDown[b]; }
        public static bool GetMouseButton(int b) { return b >= 0 && b < 3 && (mHeld[b] || mDown[b]); }
        public static bool GetMouseButtonUp(int b) { return b >= 0 && b < 3 && mUp[b]; }
        public static bool GetKeyUp(KeyCode k) { return kUp.Contains(k); }

        public static void HostSetTouches(params Touch[] t) { touches = t ?? new Touch[0]; }
        public static void HostSetMouse(Vector3 screenPosition, int button, bool down, bool held, bool up)
        {
            mousePosition = screenPosition;
            if (button < 0 || button > 2) return;
            mDown[button] = down; mHeld[button] = held; mUp[button] = up;
        }
        public static void HostSetKey(KeyCode key, bool down, bool held, bool up)
        {
            if (down) kDown.Add(key);
            if (held) kHeld.Add(key);
            if (up) kUp.Add(key);
        }
        internal static void Clear()
        {
            touches = new Touch[0];
            for (int i = 0; i < 3; i++) mDown[i] = mHeld[i] = mUp[i] = false;
            kDown.Clear(); kHeld.Clear(); kUp.Clear();
        }
    }
}

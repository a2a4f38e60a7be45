// Stand-in for Unity's Input: keys, mouse, touches, buttons and axes, set by the console (a player's hands).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323, Mouse1, Mouse2 }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), was = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> touchList = new List<Touch>();

        /// <summary>Stand-in hook for the console: holds or releases a key ("J"), mouse button ("mouse0") or button ("Fire1").</summary>
        public static void Set(string name, bool pressed) { if (pressed) held.Add(name); else held.Remove(name); }
        /// <summary>Stand-in hook for the console: sets an axis ("Horizontal").</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }
        /// <summary>Stand-in hook for the console: the mouse (or touch) position in pixels.</summary>
        public static void SetMousePosition(Vector3 p) { mousePosition = p; }

        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            foreach (var h in held) if (!was.Contains(h)) down.Add(h);
            foreach (var w in was) if (!held.Contains(w)) up.Add(w);
            was.Clear(); was.UnionWith(held);
        }

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        static string Key(KeyCode k) { return k.ToString(); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(Key(key)); }
        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse" + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains("mouse" + button); }
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
    }
}

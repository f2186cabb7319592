// Stand-in for the game engine (not the engine): input, time and screen. The host sets the input
// of the next frame (Host.PressKey, Host.Tap, Host.MoveMouse, Host.Touch); it clears after that frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<int> down = new HashSet<int>(), up = new HashSet<int>();
        internal static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touches.Count;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetMouseButtonUp(int button) => up.Contains(button);
        public static Touch GetTouch(int index) => touches[index];

        internal static void Clear()
        {
            keys.Clear();
            down.Clear();
            up.Clear();
            touches.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.now;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 and writable here, whereas Unity's Screen.width and Screen.height
        /// are read-only and report the actual window size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }
}

// Stand-in of the Unity engine: keys and touches. The host presses keys; nothing touches the screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly List<KeyCode> s_Pressed = new List<KeyCode>();
        static readonly List<KeyCode> s_Down = new List<KeyCode>();
        static readonly List<Touch> s_Touches = new List<Touch>();

        /// <summary>
        /// Presses a key: GetKeyDown answers true for it during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            s_Pressed.Add(key);
        }

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Down.AddRange(s_Pressed);
            s_Pressed.Clear();
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        public static int touchCount
        {
            get { return s_Touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }
    }
}

// Stand-in for the Unity engine's Input: the keys, buttons, pointer and touches that the host
// reports through EngineLoop (PressKey, ReleaseKey, MoveMouse, SetTouches); a press is "down" for
// the frame after it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static Touch[] s_Touches = new Touch[0];
        /// <summary>The key presses and releases of this frame, in order, as GUI events.</summary>
        internal static readonly List<Event> s_KeyEvents = new List<Event>();

        public static bool anyKeyDown { get { return s_Down.Count > 0; } }

        public static bool GetMouseButtonDown(int button) { return s_Down.Contains(KeyCode.Mouse0 + button); }

        /// <summary>The pointer's position in screen pixels, from the bottom left.</summary>
        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount { get { return s_Touches.Length; } }

        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

        public static Touch GetTouch(int index) { return s_Touches[index]; }

        internal static void Press(KeyCode key)
        {
            if (!s_Held.Add(key)) return;
            s_Down.Add(key);
            if (key < KeyCode.Mouse0) s_KeyEvents.Add(new Event { type = EventType.KeyDown, keyCode = key });
        }

        internal static void Release(KeyCode key)
        {
            if (s_Held.Remove(key) && key < KeyCode.Mouse0) s_KeyEvents.Add(new Event { type = EventType.KeyUp, keyCode = key });
        }

        internal static void SetTouches(Touch[] touches) { s_Touches = touches ?? new Touch[0]; }

        /// <summary>At the end of a frame the presses and releases of that frame are over.</summary>
        internal static void EndFrame()
        {
            s_Down.Clear();
            s_KeyEvents.Clear();
        }
    }
}

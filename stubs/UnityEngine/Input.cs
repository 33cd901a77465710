// Stand-in for the Unity engine: Input, KeyCode, Touch and Cursor. There is no input device: nothing is pressed or touched
// unless a caller moves the mouse (mousePosition) and posts its events (PostEvent), as a device would.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Mouse0 = 323, Mouse1, Mouse2
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly Touch[] none = new Touch[0];
        static readonly Queue<Event> posted = new Queue<Event>();
        static readonly List<Event> frame = new List<Event>(), seen = new List<Event>();
        static readonly HashSet<int> held = new HashSet<int>();
        public static Vector3 mousePosition { get; set; }
        // A posted event is taken at the start of the next frame: the button and key queries of that frame (Update first) answer to it,
        // and it reaches OnGUI in that frame, after a Layout pass of its own, at the mouse's GUI position.
        public static void PostEvent(Event e) { posted.Enqueue(e); }
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Unknown; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return none; } }
        public static Touch GetTouch(int index) { return none[index]; }
        static bool Seen(EventType type, int button, KeyCode key) { return seen.Any(e => e.type == type && (e.isMouse ? e.button == button : e.keyCode == key)); }
        public static bool GetKeyDown(KeyCode key) { return Seen(EventType.KeyDown, 0, key); }
        public static bool GetKeyUp(KeyCode key) { return Seen(EventType.KeyUp, 0, key); }
        public static bool GetMouseButton(int button) { return held.Contains(button) || GetMouseButtonDown(button); }
        public static bool GetMouseButtonDown(int button) { return Seen(EventType.MouseDown, button, KeyCode.None); }
        public static bool GetMouseButtonUp(int button) { return Seen(EventType.MouseUp, button, KeyCode.None); }
        internal static void BeginFrame()
        {
            frame.Clear(); seen.Clear();
            while (posted.Count > 0)
            {
                var e = posted.Dequeue();
                frame.Add(e); seen.Add(new Event(e.type) { button = e.button, keyCode = e.keyCode });
                if (e.type == EventType.MouseDown) held.Add(e.button);
                if (e.type == EventType.MouseUp) held.Remove(e.button);
            }
        }
        internal static IEnumerable<Event> Events()
        {
            foreach (var e in frame.ToArray())
            {
                e.mousePosition = new Vector2(mousePosition.x, Screen.height - mousePosition.y);
                yield return new Event(EventType.Layout) { mousePosition = e.mousePosition };
                yield return e;
            }
            yield return new Event(EventType.Layout) { mousePosition = new Vector2(mousePosition.x, Screen.height - mousePosition.y) };
            yield return new Event(EventType.Repaint) { mousePosition = new Vector2(mousePosition.x, Screen.height - mousePosition.y) };
        }
        internal static void EndFrame() { }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }
}

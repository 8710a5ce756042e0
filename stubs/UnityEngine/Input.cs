// Stand-in for the Unity engine: touch, mouse and keyboard input, set by the host for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }

    public enum KeyCode { Space }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        private static readonly List<Touch> _touches = new List<Touch>();
        private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
        private static bool _mouseHeld, _mouseHeldBefore;

        public static int touchCount { get { return _touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return _touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return _keys.Contains(key);
        }

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _mouseHeld;
        }

        /// <summary>The first frame of a press: held now, not in the frame before.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _mouseHeld && !_mouseHeldBefore;
        }

        /// <summary>Stand-in: one touch at a screen point, for the next frame.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            _touches.Clear();
            _touches.Add(new Touch { phase = phase, position = position });
        }

        /// <summary>Stand-in: the pointer's position (kept until changed) and whether its button is held for the next frame.</summary>
        public static void SetMouse(Vector3 position, bool buttonHeld)
        {
            mousePosition = position;
            _mouseHeld = buttonHeld;
        }

        /// <summary>Stand-in: a key held for the next frame.</summary>
        public static void SetKey(KeyCode key)
        {
            _keys.Add(key);
        }

        /// <summary>Called by the host at the end of every frame: one-frame input ends.</summary>
        internal static void endFrame()
        {
            _touches.Clear();
            _keys.Clear();
            _mouseHeldBefore = _mouseHeld;
            _mouseHeld = false;
        }

        internal static void reset()
        {
            endFrame();
            _mouseHeldBefore = false;
            mousePosition = Vector3.zero;
        }
    }
}

// Stands in for Unity's Input: one simulated finger (also the mouse) and keys, fed by the test hooks.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only these two keys exist here, while Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode { Escape = 27, A = 97 }
    /// <summary>
    /// Stationary is missing here, unlike Unity, so no phase reports a finger that is held without
    /// moving.
    /// </summary>
    public enum TouchPhase { Began, Moved, Ended = 3, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static TouchPhase? pendingPhase;
        static Vector2 pendingPos, lastPos;
        static Touch[] current = new Touch[0];

        // The key is down (and held) in the next frame and up in the frame after.
        public static void SimulateKey(KeyCode key) => pendingKeys.Add(key);
        // The one finger in the next frame; it also drives the mouse (button 0).
        public static void SimulateTouch(TouchPhase phase, Vector2 screenPos) { pendingPhase = phase; pendingPos = screenPos; }

        internal static void Reset()
        {
            pendingKeys.Clear(); down.Clear(); up.Clear();
            pendingPhase = null; current = new Touch[0];
            lastPos = pendingPos = Vector2.zero;
            mousePosition = Vector3.zero;
        }

        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(down);
            up.ExceptWith(pendingKeys);
            down.Clear();
            down.UnionWith(pendingKeys);
            pendingKeys.Clear();
            if (pendingPhase.HasValue)
            {
                TouchPhase ph = pendingPhase.Value;
                Vector2 delta = ph == TouchPhase.Began ? Vector2.zero : pendingPos - lastPos;
                current = new[] { new Touch { fingerId = 0, position = pendingPos, deltaPosition = delta, phase = ph } };
                lastPos = pendingPos;
                mousePosition = new Vector3(pendingPos.x, pendingPos.y, 0f);
                pendingPhase = null;
            }
            else current = new Touch[0];
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static Vector3 mousePosition { get; private set; }
        static bool Phase(int button, params TouchPhase[] phases) => button == 0 && current.Length > 0 && System.Array.IndexOf(phases, current[0].phase) >= 0;
        public static bool GetMouseButton(int button) => Phase(button, TouchPhase.Began, TouchPhase.Moved);
        public static bool GetMouseButtonDown(int button) => Phase(button, TouchPhase.Began);
        public static bool GetMouseButtonUp(int button) => Phase(button, TouchPhase.Ended, TouchPhase.Canceled);

        public static int touchCount => current.Length;
        public static Touch[] touches => (Touch[])current.Clone();
    }
}

// Stand-in for UnityEngine's Input, Touch, TouchPhase and KeyCode (engine replacement; Unity is not
// available here). The state is set by the host (Host.Touch/SetMouse/SetKey/SetAxis).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    // The engine's names and values.
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseHeld;
        static bool lastMouse;

        public static Touch[] touches => touchList.ToArray();
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }

        // Down and Up are true only in the frame where the held state changed.
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always report false here, while Unity
        /// reports the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !lastMouse;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && lastMouse;

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && lastKeys.Contains(key);

        /// <summary>
        /// An axis name that was never set gives 0 in this stub, whereas Unity throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        internal static void EndFrame()
        {
            lastMouse = mouseHeld;
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            touchList.Clear();
        }

        internal static void Reset()
        {
            touchList.Clear();
            keys.Clear();
            lastKeys.Clear();
            axes.Clear();
            mouseHeld = lastMouse = false;
            mousePosition = acceleration = Vector3.zero;
        }
    }
}

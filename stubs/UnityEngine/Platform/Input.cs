// Stand-in for Unity's UnityEngine.Input (not the engine): reads what the host has set in
// UnityEngine.StandIn.HostInput; by default nothing is pressed or touched.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return StandIn.HostInput.mousePosition; }
        }

        public static bool multiTouchEnabled { get; set; }

        public static int touchCount
        {
            get { return StandIn.HostInput.touches.Count; }
        }

        public static Touch[] touches
        {
            get { return StandIn.HostInput.touches.ToArray(); }
        }

        public static Touch GetTouch(int index)
        {
            return StandIn.HostInput.touches[index];
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return StandIn.HostInput.axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetMouseButton(int button)
        {
            return StandIn.HostInput.mouseButtonsHeld.Contains(button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return StandIn.HostInput.mouseButtonsDown.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return StandIn.HostInput.mouseButtonsUp.Contains(button);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return StandIn.HostInput.keysUp.Contains(key);
        }
    }

    // Stand-in for Unity's UnityEngine.Touch (not the engine): one finger on the screen.
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    // Stand-in for Unity's UnityEngine.TouchPhase (not the engine).
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    // Stand-in for Unity's UnityEngine.KeyCode (not the engine): the keys the game reads.
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}

namespace UnityEngine.StandIn
{
    // The host's side of Input: what is pressed this frame. "Down" and "Up" sets hold for the
    // frames the host keeps them; the host clears them.
    public static class HostInput
    {
        public static Vector3 mousePosition = Vector3.zero;
        public static readonly HashSet<int> mouseButtonsHeld = new HashSet<int>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly List<Touch> touches = new List<Touch>();

        // Back to nothing pressed.
        public static void Clear()
        {
            mousePosition = Vector3.zero;
            mouseButtonsHeld.Clear();
            mouseButtonsDown.Clear();
            mouseButtonsUp.Clear();
            keysUp.Clear();
            axes.Clear();
            touches.Clear();
        }
    }
}

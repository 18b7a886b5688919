// Stand-in for UnityEngine.Input: keys and mouse buttons answer from queued commands instead of a device.
// A queued key/button is down on the next frame and released the frame after; a held key (HoldKey) is down on the
// next frame, stays held until ReleaseKey, and is up on the frame after that.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly List<KeyCode> queuedKeys = new List<KeyCode>();
        private static readonly List<int> queuedButtons = new List<int>();
        private static readonly HashSet<KeyCode> holding = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        /// <summary>Pointer position in screen pixels; the driver may set it (the setter is not Unity API).</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;

        /// <summary>The key goes down on the next frame and up the frame after (not Unity API).</summary>
        public static void QueueKey(KeyCode key) => queuedKeys.Add(key);

        /// <summary>The key goes down on the next frame and stays held until ReleaseKey (not Unity API).</summary>
        public static void HoldKey(KeyCode key) => holding.Add(key);

        /// <summary>A held key is up on the next frame (not Unity API).</summary>
        public static void ReleaseKey(KeyCode key) => holding.Remove(key);

        /// <summary>Mouse button 0/1/2 goes down on the next frame and up the frame after (not Unity API).</summary>
        public static void QueueMouseButton(int button) => queuedButtons.Add(button);

        /// <summary>Start of a frame: last frame's keys are released, queued ones go down, held ones stay held (not
        /// Unity API).</summary>
        public static void NextFrame()
        {
            up.Clear();
            foreach (var k in held) up.Add(k);
            down.Clear();
            foreach (var k in holding) if (!held.Contains(k)) down.Add(k);
            held.Clear();
            foreach (var k in holding) { held.Add(k); up.Remove(k); }
            foreach (var k in queuedKeys) { down.Add(k); held.Add(k); up.Remove(k); }
            foreach (var b in queuedButtons) { var k = KeyCode.Mouse0 + b; down.Add(k); held.Add(k); up.Remove(k); }
            queuedKeys.Clear();
            queuedButtons.Clear();
        }

        /// <summary>Nothing held or queued (not Unity API).</summary>
        public static void Reset()
        {
            queuedKeys.Clear(); queuedButtons.Clear(); holding.Clear(); held.Clear(); down.Clear(); up.Clear();
            mousePosition = Vector3.zero;
        }
    }
}

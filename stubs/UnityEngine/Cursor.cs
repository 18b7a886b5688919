// Stand-in for UnityEngine.Cursor and CursorMode: there is no pointer to draw; the cursor keeps what was set on it.
namespace UnityEngine
{
    public enum CursorMode { Auto = 0, ForceSoftware = 1 }
    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
        /// <summary>The texture last set (not Unity API).</summary>
        public static Texture2D texture { get; private set; }
        /// <summary>The hotspot last set (not Unity API).</summary>
        public static Vector2 hotspot { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
        }
    }
}

// Stand-in for UnityEngine.Screen and UnityEngine.Resolution: a headless window that keeps the size and mode set on it.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static float dpi => 96f;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // Unity applies a resolution change when the current frame ends; here width and height
            // change at once.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }
}

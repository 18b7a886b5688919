// Stand-in for UnityEngine.Application and UnityEngine.RuntimePlatform: a headless Linux player.
// persistentDataPath is the save folder: env GAME_DATA, default save/ under the working folder.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static bool isFocused => true;
        public static string version => "1.0";
        public static string productName => "Game";
        public static string companyName => "";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; } = true;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

        /// <summary>The save folder (created when asked for): env GAME_DATA, else save/ under the working folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = SaveFolder();
                Directory.CreateDirectory(path);
                return path;
            }
        }

        internal static string SaveFolder()
        {
            string env = Environment.GetEnvironmentVariable("GAME_DATA");
            string path = Path.GetFullPath(string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "save") : env);
            return path.Replace('\\', '/').TrimEnd('/');
        }

        /// <summary>Set by Quit; the frame loop may read it to stop (not Unity API).</summary>
        public static bool quitRequested { get; internal set; }

        public static event Action quitting;

        public static void Quit()
        {
            if (quitRequested) return;
            quitRequested = true;
            Engine.BroadcastQuit();
            PlayerPrefs.Save();
            quitting?.Invoke();
        }

        public static void Quit(int exitCode) => Quit();

        /// <summary>No browser here: the address is only printed.</summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
    }
}

// Stand-in for UnityEngine.Time: game time advancing a fixed 1/60 s a frame (scaled by timeScale), plus unscaled time.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Length of one frame in unscaled seconds (not Unity API).</summary>
        public const float FrameStep = 1f / 60f;

        private static float _timeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static float fixedTime => time;
        public static float fixedUnscaledTime => unscaledTime;
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static int frameCount { get; private set; }
        public static float timeScale
        {
            get => _timeScale;
            set => _timeScale = value < 0f ? 0f : value;
        }

        private static float levelLoadTime;

        /// <summary>Advances one frame (called by the frame loop; not Unity API).</summary>
        public static void Step()
        {
            deltaTime = FrameStep * _timeScale;
            unscaledDeltaTime = FrameStep;
            time += deltaTime;
            unscaledTime += FrameStep;
            frameCount++;
        }

        /// <summary>Marks the start of a newly loaded scene for timeSinceLevelLoad (not Unity API).</summary>
        public static void MarkLevelLoad() => levelLoadTime = time;

        /// <summary>Back to the start: no time elapsed, timeScale 1 (not Unity API).</summary>
        public static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            levelLoadTime = 0f;
            frameCount = 0;
            _timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}

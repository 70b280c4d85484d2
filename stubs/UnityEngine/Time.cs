// Stand-in for Unity's UnityEngine.Time: a clock that only UnityEngine.Host advances.
namespace UnityEngine
{
    public partial class Time
    {
        internal static bool s_inFixedUpdate;
        internal static float s_deltaTime;
        internal static float s_unscaledDeltaTime;
        internal static float s_levelLoadTime;
        private static float s_fixedDeltaTime = 0.02f;
        private static float s_timeScale = 1f;

        public static float time { get { return s_inFixedUpdate ? fixedTime : s_time; } }
        internal static float s_time;

        public static float deltaTime { get { return s_inFixedUpdate ? s_fixedDeltaTime : s_deltaTime; } }

        public static float unscaledTime { get; internal set; }

        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }

        public static float realtimeSinceStartup { get { return unscaledTime; } }

        public static float fixedTime { get; internal set; }

        public static float fixedUnscaledTime { get; internal set; }

        public static float fixedDeltaTime
        {
            get { return s_fixedDeltaTime; }
            set { s_fixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        public static float smoothDeltaTime { get { return s_deltaTime; } }

        public static float maximumDeltaTime { get; set; }

        public static int frameCount { get; internal set; }

        public static float timeSinceLevelLoad { get { return s_time - s_levelLoadTime; } }

        internal static void Reset()
        {
            s_time = 0f;
            s_deltaTime = 0f;
            s_unscaledDeltaTime = 0f;
            s_levelLoadTime = 0f;
            s_fixedDeltaTime = 0.02f;
            s_timeScale = 1f;
            s_inFixedUpdate = false;
            unscaledTime = 0f;
            fixedTime = 0f;
            fixedUnscaledTime = 0f;
            frameCount = 0;
        }
    }
}

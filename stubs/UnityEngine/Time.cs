// Stand-in for Unity's UnityEngine.Time: a clock that only UnityEngine.Host advances.
namespace UnityEngine
{
    public partial class Time
    {
        /// <summary>Seconds between fixed updates.</summary>
        internal const float fixedDeltaTime = 0.02f;

        internal static bool s_inFixedUpdate;
        internal static float s_time;
        internal static float s_deltaTime;
        internal static float s_unscaledDeltaTime;
        internal static float s_fixedTime;
        internal static int frameCount;

        /// <summary>Seconds since the start; inside FixedUpdate the time of the fixed step.</summary>
        public static float time { get { return s_inFixedUpdate ? s_fixedTime : s_time; } }

        public static float deltaTime { get { return s_inFixedUpdate ? fixedDeltaTime : s_deltaTime; } }

        public static float smoothDeltaTime { get { return s_deltaTime; } }

        public static float unscaledTime { get; internal set; }

        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }

        public static float realtimeSinceStartup { get { return unscaledTime; } }

        internal static void Reset()
        {
            s_time = 0f;
            s_deltaTime = 0f;
            s_unscaledDeltaTime = 0f;
            s_fixedTime = 0f;
            s_inFixedUpdate = false;
            unscaledTime = 0f;
            frameCount = 0;
        }
    }
}

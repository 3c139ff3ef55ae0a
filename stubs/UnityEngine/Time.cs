// Stand-in for Unity's Time: advanced by the host a fixed step per frame (deterministic); timeScale honoured.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_unscaledTime, s_realtime, s_fixedTime, s_levelLoadTime;
        internal static float s_deltaTime, s_unscaledDeltaTime;
        internal static bool s_inFixedTimeStep;
        static float s_timeScale = 1f, s_fixedDeltaTime = 0.02f;
        static int s_frameCount;

        internal static void ResetState()
        {
            s_time = s_unscaledTime = s_realtime = s_fixedTime = s_levelLoadTime = 0;
            s_deltaTime = s_unscaledDeltaTime = 0f;
            s_inFixedTimeStep = false;
            s_timeScale = 1f;
            s_fixedDeltaTime = 0.02f;
            s_frameCount = 0;
        }

        internal static void BeginFrame(float step)
        {
            s_frameCount++;
            s_unscaledDeltaTime = step;
            s_deltaTime = step * s_timeScale;
            s_time += s_deltaTime;
            s_unscaledTime += step;
            // Advances by the host's step, not by wall-clock time as in Unity.
            s_realtime += step;
            if (s_timeScale > 0f) s_fixedTime += s_fixedDeltaTime;
        }

        public static float time => (float)s_time;
        // Inside FixedUpdate deltaTime is fixedDeltaTime, as in Unity.
        public static float deltaTime => s_inFixedTimeStep ? s_fixedDeltaTime : s_deltaTime;
        public static float unscaledDeltaTime => s_unscaledDeltaTime;
        public static float unscaledTime => (float)s_unscaledTime;
        public static float realtimeSinceStartup => (float)s_realtime;
        public static float fixedTime => (float)s_fixedTime;
        public static float timeSinceLevelLoad => (float)(s_time - s_levelLoadTime);
        /// <summary>
        /// This is the raw deltaTime with no smoothing, unlike Unity.
        /// </summary>
        public static float smoothDeltaTime => s_deltaTime;
        public static int frameCount => s_frameCount;
        public static bool inFixedTimeStep => s_inFixedTimeStep;

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime
        {
            get { return s_fixedDeltaTime; }
            set { s_fixedDeltaTime = value < 0.0001f ? 0.0001f : value; }
        }
    }
}

// Stand-in for the engine's Time: a fixed frame step (Time.captureDeltaTime), scaled and unscaled time.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_UnscaledTime, s_FixedTime, s_LevelLoadTime;
        internal static bool s_InFixedStep;
        static int s_FrameCount;

        /// <summary>The length of every frame in seconds (the engine's fixed capture step); 0.02 by default.</summary>
        public static float captureDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : captureDeltaTime * timeScale; } }
        public static float unscaledDeltaTime { get { return captureDeltaTime; } }
        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
        public static float fixedTime { get { return s_FixedTime; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        // no wall clock: real time advances by the frame step, so runs repeat exactly
        public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
        public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
        public static int frameCount { get { return s_FrameCount; } }

        internal static void Advance()
        {
            s_FrameCount++;
            s_UnscaledTime += captureDeltaTime;
            s_Time += captureDeltaTime * timeScale;
        }

        internal static void ResetState()
        {
            s_Time = s_UnscaledTime = s_FixedTime = s_LevelLoadTime = 0f;
            s_FrameCount = 0;
            s_InFixedStep = false;
            timeScale = 1f;
        }
    }
}

// Stand-in for the engine's Time: a fixed frame step (Time.captureDeltaTime), scaled and unscaled time.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_FixedTime;
        internal static bool s_InFixedStep;
        static int s_FrameCount;

        /// <summary>The length of every frame in seconds (the engine's fixed capture step); 0.02 by default.</summary>
        public static float captureDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : captureDeltaTime * timeScale; } }
        public static float unscaledDeltaTime { get { return captureDeltaTime; } }
        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
        public static int frameCount { get { return s_FrameCount; } }

        internal static void Advance()
        {
            s_FrameCount++;
            s_Time += captureDeltaTime * timeScale;
        }

        internal static void ResetState()
        {
            s_Time = s_FixedTime = 0f;
            s_FrameCount = 0;
            s_InFixedStep = false;
            timeScale = 1f;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.Time): headless, game time advanced by PlayerLoop.Step, not wall time.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_Unscaled;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float time => (float)s_Time;
        public static float unscaledTime => (float)s_Unscaled;
        public static int frameCount { get; internal set; }

        /// <summary>
        /// Not Unity: puts every clock back to its start, as at a fresh launch.
        /// </summary>
        internal static void Reset()
        {
            s_Time = s_Unscaled = 0;
            deltaTime = unscaledDeltaTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}

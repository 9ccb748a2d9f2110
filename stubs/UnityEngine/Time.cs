// Stand-in for the Unity engine (UnityEngine.Time): the clock that Engine.Frame advances.
namespace UnityEngine
{
    public static class Time
    {
        static float s_TimeScale = 1;

        /// <summary>Seconds of the last frame, scaled by timeScale.</summary>
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>Scaled seconds since the start.</summary>
        public static float time { get; private set; }
        /// <summary>Unscaled seconds since the start.</summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value; }
        }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * s_TimeScale;
            time += deltaTime;
            realtimeSinceStartup += step;
            frameCount++;
        }
    }
}

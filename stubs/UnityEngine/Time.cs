// Stands in for Unity's Time, on the simulated clock that EngineLoop advances.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        static double clock, realClock;
        internal static float levelLoadTime;
        // Timers compare against the clock with this slack, so float sums of the step land on the frame due.
        internal const float Slack = 1e-4f;
        public static float time => (float)clock;
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime => deltaTime;
        public static float realtimeSinceStartup => (float)realClock;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get => scale; set => scale = value < 0f ? 0f : value; }

        internal static void Reset()
        {
            scale = 1f; clock = realClock = 0; deltaTime = levelLoadTime = 0f; frameCount = 0;
        }
        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * scale;
            clock += (double)step * scale;
            realClock += step;
        }
    }
}

// Stand-in for UnityEngine.Time: a fixed step of 1/60 s a frame, scaled by timeScale, so that runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        private const float Step = 1f / 60f;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = Step;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Step;
            deltaTime = Step * timeScale;
            time += deltaTime;
            unscaledTime += Step;
            realtimeSinceStartup += Step;
        }

    }
}

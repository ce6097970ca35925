// Stand-in for UnityEngine.Time (Unity engine): the frame times the host sets at each step.
namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1f;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime { get; private set; } = 0.02f;
        public static double timeAsDouble { get; private set; }
        public static float time { get { return (float)timeAsDouble; } }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * scale;
            fixedUnscaledDeltaTime = dt;
            // Each frame overwrites a set fixedDeltaTime with dt times timeScale; in Unity it
            // keeps the value set.
            fixedDeltaTime = dt * scale;
            timeAsDouble += deltaTime;
        }

        internal static void HostReset()
        {
            scale = 1f;
            deltaTime = unscaledDeltaTime = 0f;
            fixedDeltaTime = fixedUnscaledDeltaTime = 0.02f;
            timeAsDouble = 0;
            frameCount = 0;
        }
    }
}

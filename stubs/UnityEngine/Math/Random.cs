// Stand-in for UnityEngine.Random (Unity engine): static random numbers; int Range excludes max, float Range and value include 1.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>Host: a fresh, unseeded generator, as at engine start.</summary>
        internal static void HostReset() { rng = new System.Random(); }

        /// <summary>Makes the sequence repeatable (tests).</summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>0 to 1, both included.</summary>
        public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));

        /// <summary>min (included) to max (excluded); min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? rng.Next(min, max) : max + 1 + rng.Next(min - max);
        }

        /// <summary>min to max, both included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}

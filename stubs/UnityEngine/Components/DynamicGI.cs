// Stand-in for UnityEngine.DynamicGI (Unity engine): global illumination updates, only counted.
namespace UnityEngine
{
    public static class DynamicGI
    {
        /// <summary>Host read-back: how many times UpdateEnvironment was called since the last reset.</summary>
        public static int updateEnvironmentCount { get; private set; }

        /// <summary>Asks the engine to refresh the ambient lighting from the environment.</summary>
        public static void UpdateEnvironment() { updateEnvironmentCount++; }

        internal static void HostReset() { updateEnvironmentCount = 0; }
    }
}

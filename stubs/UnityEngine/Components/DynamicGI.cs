// Stand-in for UnityEngine.DynamicGI (Unity engine): global illumination, which nothing renders here.
namespace UnityEngine
{
    public static class DynamicGI
    {
        /// <summary>Asks the engine to refresh the ambient lighting from the environment.</summary>
        public static void UpdateEnvironment() { }
    }
}

// Stand-in for UnityEngine.Light (Unity engine): a state holder for a light's intensity, colour,
// range and enabled state.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Light() { }

        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        /// <summary>Reach of a point or spot light, in metres.</summary>
        public float range { get; set; } = 10f;
    }
}

// Stand-in for UnityEngine.Rendering.VolumeComponent (Unity render pipeline core): the base of a
// post-processing override (Color Adjustments...) held by a VolumeProfile.
namespace UnityEngine.Rendering
{
    public class VolumeComponent : ScriptableObject
    {
    }
}

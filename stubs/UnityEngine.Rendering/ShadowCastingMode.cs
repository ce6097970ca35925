// Stand-in for UnityEngine.Rendering.ShadowCastingMode (Unity engine): how a renderer casts shadows
// (Renderer.shadowCastingMode).
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
        TwoSided,
    }
}

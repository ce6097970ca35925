// Stand-in for UnityEngine.Rendering.VirtualTexturing.Streaming (Unity engine): virtual texture
// streaming. The scripts import the namespace but call nothing in it; this type only lets the
// using directive compile.
namespace UnityEngine.Rendering.VirtualTexturing
{
    public static class Streaming
    {
    }
}

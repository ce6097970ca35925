// Stand-in for UnityEngine.Profiling.Profiler (Unity engine): the profiler. The scripts import the
// namespace but call nothing in it; this type only lets the using directive compile.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
    }
}

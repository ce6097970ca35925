// Stand-in for UnityEngine.Audio.AudioMixer (Unity engine): a mixer asset. The scripts import the
// namespace but call nothing in it; this type only lets the using directive compile.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}

// Stand-in for UnityEngine.AudioClip (Unity engine): a sound asset, known here only by its name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }
    }
}

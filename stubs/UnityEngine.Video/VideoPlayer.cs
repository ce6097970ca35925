// Stand-in for UnityEngine.Video.VideoPlayer (Unity engine): plays a clip onto a renderer; here a
// state holder. With playOnAwake (the default) it counts as playing while it is enabled on an
// active object, as enabling the component starts the clip in the engine.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public VideoClip clip { get; set; }

        public bool playOnAwake { get; set; } = true;

        /// <summary>Readback: playing while enabled and active, when it plays on enable.</summary>
        public bool isPlaying { get { return playOnAwake && isActiveAndEnabled; } }
    }
}

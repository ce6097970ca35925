// Stand-in for UnityEngine.AudioSource (Unity engine): a state holder the host can read back
// (clip, volume, pitch, loop, playing) that also records the one-shot clips it was asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private float sourceVolume = 1f;
        private float sourcePitch = 1f;
        private bool playing;

        public AudioSource() { }

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }

        /// <summary>Kept between 0 and 1, as the engine does.</summary>
        public float volume
        {
            get { return sourceVolume; }
            set { sourceVolume = Mathf.Clamp01(value); }
        }

        /// <summary>Kept between -3 and 3, as the engine does (a negative pitch plays backwards).</summary>
        public float pitch
        {
            get { return sourcePitch; }
            set { sourcePitch = Mathf.Clamp(value, -3f, 3f); }
        }

        /// <summary>True from Play until Stop: clips have no length here, so they never end by themselves.
        /// One-shots do not count, since they could never be seen to finish.</summary>
        public bool isPlaying { get { return playing; } }

        /// <summary>Host read-back: every clip given to PlayOneShot, oldest first.</summary>
        public readonly List<AudioClip> playedOneShots = new List<AudioClip>();
        /// <summary>Host read-back: how many times Play was called.</summary>
        public int playCount { get; private set; }

        public void Play()
        {
            playing = true;
            playCount++;
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            playedOneShots.Add(clip);
        }
    }
}

// Stand-in for UnityEngine.AudioListener (Unity engine): the global volume and pause every sound
// goes through, held as static state that the host resets.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public AudioListener() { }

        /// <summary>Global volume scaling every sound (sources with ignoreListenerVolume excepted).</summary>
        public static float volume { get; set; } = 1f;

        /// <summary>Pauses every sound but those of sources with ignoreListenerPause.</summary>
        public static bool pause { get; set; }

        internal static void HostReset()
        {
            volume = 1f;
            pause = false;
        }
    }
}

/*
 * Plays clips picked at random from a SoundData on the AudioSource this component requires, either
 * as one-shots or as a single looping clip. Each play either draws a pitch between minPitch and
 * maxPitch or restores the pitch read in Awake, so a random pitch never carries over into a later
 * play with randomising off.
 */
using UnityEngine;

//Attach this to any object that plays an audio clip
[RequireComponent(typeof(AudioSource))]
public class AudioRandomiser : MonoBehaviour
{
    AudioSource source;

    [SerializeField]
    bool useMinAndMaxPitch = false;

    float defaultPitch;

    [SerializeField]
    float minPitch = 0.5f;
    [SerializeField]
    float maxPitch = 1f;

    /// <summary>
    /// RequireComponent guarantees an AudioSource, so this lookup finds one, and the pitch captured
    /// here is the inspector value before any play changes it.
    /// </summary>
    void Awake()
    {
        //Obtains the AudioSource
        source = GetComponent<AudioSource>();
        defaultPitch = source.pitch;
        //Disable PlayOnWake so sound don't play on awake
        source.playOnAwake = false;
    }

    public void PlayOnShotRandomise(SoundData _data)
    {
        if(_data != null)
        {
            if (useMinAndMaxPitch)
            {
                source.pitch = Random.Range(minPitch, maxPitch);
            }
            else
            {
                source.pitch = defaultPitch;
            }
            source.PlayOneShot(_data.getRandomClip);
        }
    }

    public void PlayOnShotRandomise(SoundData _data, float _volume)
    {
        if (_data != null)
        {
            if (useMinAndMaxPitch)
            {
                source.pitch = Random.Range(minPitch, maxPitch);
            }
            else
            {
                source.pitch = defaultPitch;
            }
            // The volume stays set on the source, so later calls to the one-argument overload also
            // play at this volume.
            source.volume = _volume;
            source.PlayOneShot(_data.getRandomClip);
        }
    }

    public void PlayLoop(SoundData _data)
    {
        if (_data == null) return;
        // A loop that is already running is neither restarted nor given a new pitch or clip.
        if (source.isPlaying) return;

        if (useMinAndMaxPitch)
        {
            source.pitch = Random.Range(minPitch, maxPitch);
        }
        else
        {
            source.pitch = defaultPitch;
        }

        source.loop = true;
        source.clip = _data.getRandomClip;
        source.Play();
    }

    public void StopLoopAndSound()
    {
        source.loop = false;
        source.Stop();
    }
}

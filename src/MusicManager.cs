/*
 * A persistent music player that crossfades between two AudioSources it adds to itself.
 * ChooseMusic starts the new clip at full preference volume on whichever source is free and marks
 * the other one for a fade. Update lowers a marked source's volume over fadingTime and stops it at
 * the end. The two sources take turns, since the faded one is stopped and reused on the next
 * change.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    private static MusicManager instance;
    public static MusicManager getInstance
    {
        get
        {
            // AddComponent runs Awake at once, which sets instance before it is returned.
            if (instance == null)
            {
                Debug.Log("Création d'un 'MusicManager' dans la scene");
                new GameObject("MusicManager").AddComponent(typeof(MusicManager));
            }
            return instance;
        }
    }

    [SerializeField]
    float fadingTime = 2f;

    float currentFadeA;
    float currentFadeB;

    float prefVolumeValue;

    /// <summary>
    /// Also resets the preference used by later fades; a source that is mid-fade has its volume
    /// overwritten on the next Update.
    /// </summary>
    public float setVolume
    {
        set
        {
            sourceA.volume = value;
            sourceB.volume = value;
            prefVolumeValue = value;
        }
    }

    AudioSource sourceA;
    AudioSource sourceB;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // Kept across scene loads; a later copy destroys itself before creating any sources.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Debug.Log("Suprression d'une instance 'MusicManager' car celle ci est déjà présente !");
            Destroy(gameObject);
            return;
        }


        sourceA = gameObject.AddComponent<AudioSource>();
        InitAudioSource(sourceA);

        sourceB = gameObject.AddComponent<AudioSource>();
        InitAudioSource(sourceB);

        if (PlayerPrefs.HasKey("s_music"))
        {
            // The stored music volume is applied to both sources, with 0.5 as the default.
            setVolume = PlayerPrefs.GetFloat("s_music");
        }
        else
        {
            setVolume = 0.5f;
        }
    }

    void Start()
    {
    }

    void Update()
    {
        UpdateFade(ref currentFadeA, sourceA);
        UpdateFade(ref currentFadeB, sourceB);
    }

    /// <summary>
    /// Volume is scaled by the remaining part of the fade; for example with 1 second left of 2 and
    /// volume 0.5 the source plays at 0.25.
    /// </summary>
    void UpdateFade(ref float _currentFade, AudioSource _source)
    {
        if (_currentFade > 0)
        {
            // Time.deltaTime is scaled, so a time scale of 0 stalls the fade.
            _currentFade -= Time.deltaTime;
            if (_currentFade <= 0)
            {
                _source.Stop();
                return;
            }
            _source.volume = (_currentFade / fadingTime) * prefVolumeValue;
        }
    }



    public void ChooseMusic(AudioClip clip, bool loop)
    {
        // When A is playing, the new clip goes on B and A fades. Otherwise A takes the clip, and B
        // fades if it was playing.
        if (sourceA.isPlaying)
        {
            sourceB.volume = prefVolumeValue;
            sourceB.Stop();
            sourceB.clip = clip;
            sourceB.loop = loop;
            sourceB.Play();

            // B may still be fading out from the previous change.
            currentFadeB = 0;
            currentFadeA = fadingTime;
        }
        else
        {
            sourceA.volume = prefVolumeValue;
            sourceA.clip = clip;
            sourceA.loop = loop;
            sourceA.Play();

            if (sourceB.isPlaying)
            {
                currentFadeB = fadingTime;
            }
        }

    }

    void InitAudioSource(AudioSource _source)
    {
        _source.playOnAwake = true;
        _source.loop = true;
        _source.ignoreListenerVolume = true;
        _source.ignoreListenerPause = true;
        }


}

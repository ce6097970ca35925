/*
 * Drives a TV screen whose shader blends two scrolling textures taken from the cassette in a
 * linked magnetoscope. Channel buttons cycle each texture through the cassette's lists. Offset
 * buttons step an offset from 0 to 9 that sets _OffsetB and picks the noise clip. Every change
 * restarts the audio through UpdateTVSound. Electricity from the SaveManager controls the screen
 * colour and light, and a cassette that is not a K7 switches to the video player and fires
 * onK7CEntered.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Video;

public class TVScreen : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onK7CEntered;
    [SerializeField]
    private float speedTextureA;
    [SerializeField]
    private float speedTextureB;
    [SerializeField]
    private float startOffset_A;
    [SerializeField]
    private float offsetValue = 0.1f;
    [SerializeField]
    private bool startActived = true;
    [SerializeField]
    private float timeForArmJumpScare = 23.5f;
    [SerializeField]
    private Magnetoscope magnetoscope;

    [SerializeField]
    private Light TVlight;

    [SerializeField]
    private AudioClip noiseClip;
    [SerializeField]
    private AudioClip noiseOffset_1;
    [SerializeField]
    private AudioClip noiseOffset_2;
    [SerializeField]
    private AudioClip noiseOffset_3;
    [SerializeField]
    private AudioClip noiseOffset_4;
    [SerializeField]
    private AudioClip noiseOffset_5;

    [SerializeField]
    private AudioClip K7PentacleClip;

    private Renderer rend;

    private int currentChannel_A;
    private int currentChannel_B;

    float currentOffset_A;
    /// <summary>
    /// currentOffset runs from 0 to 9 and starts at 5. _OffsetB is currentOffset / 10, so 3 gives
    /// 0.3.
    /// </summary>
    int currentOffset;

    /// <summary>
    /// The requested state is stored even without electricity, so OnElectricityBack can reapply it.
    /// The screen is lit only when both the value and electricity are true.
    /// </summary>
    private bool activeScreen
    {
        set
        {            
            isCurrentActived = value;
            if (value && SaveManager.getInstance.isElectricity)
            {
                rend.material.SetColor("_BaseColor", Color.white);
                TVlight.enabled = true;
            }

            else
            {
                rend.material.SetColor("_BaseColor", Color.black);
                TVlight.enabled = false;
            }
                
        }
    }


    private bool isCurrentActived;

    private VideoPlayer videoPlayer;
    private AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();

        videoPlayer = GetComponent<VideoPlayer>();
        source = GetComponent<AudioSource>();

        currentChannel_A = 0;
        currentChannel_B = 0;
        currentOffset_A = 0f;
        currentOffset = 5;
        
        rend.material.SetFloat("_SpeedA", speedTextureA);
        rend.material.SetFloat("_SpeedB", speedTextureB);
        rend.material.SetFloat("_OffsetB", currentOffset / 10f);


        activeScreen = startActived;

        SaveManager.getInstance.onElectricityBack += OnElectricityBack;
        magnetoscope.onK7Expulsed += K7Expulsed;
        magnetoscope.onK7Insered += K7Insered;

        // Resets to the no-cassette look. _Noise is then set to 1 and stays there unless
        // electricity is already on, in which case OnElectricityBack sets it back to 0.
        K7Expulsed();

        rend.material.SetFloat("_Noise", 1);

        if (SaveManager.getInstance.isElectricity)
        {
            OnElectricityBack();
            UpdateTVSound(noiseClip);
        }
        else
        {
            // The source is stopped and restarted with no clip, so it stays silent.
            UpdateTVSound(null);
        }

    }

    /// <summary>
    /// Stop, assign and Play restart the source from the beginning, so each call replays the clip
    /// even when it is unchanged.
    /// </summary>
    private void UpdateTVSound(AudioClip _clip)
    {
        source.Stop();
        source.clip = _clip;
        source.Play();
    }


    /// <summary>
    /// Offsets 1 to 9 pick a noise clip by distance from 0: 1 and 9 share noiseOffset_1, and 5 uses
    /// noiseOffset_5. Only offset 0 plays the inserted K7's sound for the current channel pair, and
    /// it returns null when no K7 is inserted.
    /// </summary>
    private AudioClip GetSound()
    {
        int idx = Mathf.RoundToInt(currentOffset);

        if (idx == 1 || idx == 9)
        {
            return noiseOffset_1;
        }
        else if (idx == 2 || idx == 8)
        {
            return noiseOffset_2;

        }
        else if (idx == 3 || idx == 7)
        {
            return noiseOffset_3;

        }
        else if (idx == 4 || idx == 6)
        {
            return noiseOffset_4;

        }
        else if (idx == 5)
        {
            return noiseOffset_5;

        }
        else if (magnetoscope.getCurrentK7 != null && magnetoscope.getCurrentK7 is K7 _k7)
        {
            return _k7.GetSound(currentChannel_A, currentChannel_B);
        }

        return null;
    }

    /// <summary>
    /// Reapplies the remembered screen state, powers the magnetoscope, clears the noise and
    /// restarts the noise clip.
    /// </summary>
    private void OnElectricityBack()
    {
        activeScreen = isCurrentActived;
        magnetoscope.ActiveMagnetoscope();

        rend.material.SetFloat("_Noise", 0f);
        UpdateTVSound(noiseClip);
    }

    /// <summary>
    /// Only a K7 cassette changes channel. The index wraps at the K7's texture count, so with three
    /// A textures, channel 2 goes back to 0.
    /// </summary>
    public void NextChannel_A()
    {
        if (magnetoscope.getCurrentK7 != null && magnetoscope.getCurrentK7 is K7 _k7)
        {
            currentChannel_A++;
            if (currentChannel_A >= _k7.getTextureA_Lenght)
            {
                currentChannel_A = 0;
            }

            rend.material.SetTexture("_TextureA", _k7.GetTextureA(currentChannel_A));

            UpdateTVSound(GetSound());
        }
    }

    public void NextChannel_B()
    {
        if (magnetoscope.getCurrentK7 != null && magnetoscope.getCurrentK7 is K7 _k7)
        {
            currentChannel_B++;
            if (currentChannel_B >= _k7.getTextureB_Lenght)
            {
                currentChannel_B = 0;
            }

            rend.material.SetTexture("_TextureB", _k7.GetTextureB(currentChannel_B));
            UpdateTVSound(GetSound());
        }
    }

    public void NextOffset_A()
    {
    }

    public void PreviousOffset_A()
    {
    }

    /// <summary>
    /// Needs a cassette of any kind. Steps from 9 back to 0, while PreviousOffset_B steps from 0
    /// back to 9.
    /// </summary>
    public void NextOffset_B()
    {
        if(magnetoscope.getCurrentK7 == null)
        {
            return;
        }

        currentOffset++;
        if(currentOffset >= 10)
        {
            currentOffset = 0;
        }

        rend.material.SetFloat("_OffsetB", currentOffset / 10f);
        UpdateTVSound(GetSound());
    }

    public void PreviousOffset_B()
    {
        if (magnetoscope.getCurrentK7 == null)
        {
            return;
        }
        currentOffset--;
        if (currentOffset < 0)
        {
            currentOffset = 9;
        }

        rend.material.SetFloat("_OffsetB", currentOffset / 10f);
        UpdateTVSound(GetSound());
    }

    /// <summary>
    /// Clears both textures and the noise, disables the video player and returns to the looping
    /// noise clip.
    /// </summary>
    private void K7Expulsed()
    {
        rend.material.SetTexture("_TextureA", null);
        rend.material.SetTexture("_TextureB", null);
        rend.material.SetFloat("_Noise", 0);
        videoPlayer.enabled = false;

        source.loop = true;
        UpdateTVSound(noiseClip);
    }

    /// <summary>
    /// A K7 shows the textures for the current channels. Any other value turns off looping, enables
    /// the video player on a black base, fires onK7CEntered and plays the pentacle clip. _Noise is
    /// set to 1 in both cases.
    /// </summary>
    private void K7Insered()
    {
        if(magnetoscope.getCurrentK7 is K7)
        {
            rend.material.SetTexture("_TextureA", ((K7)magnetoscope.getCurrentK7).GetTextureA(currentChannel_A));
            rend.material.SetTexture("_TextureB", ((K7)magnetoscope.getCurrentK7).GetTextureB(currentChannel_B));
            rend.material.SetColor("_BaseColor", Color.white);

            UpdateTVSound(GetSound());

        }
        else
        {
            source.loop = false;
            rend.material.SetTexture("_TextureA", null);
            rend.material.SetTexture("_TextureB", null);
            videoPlayer.enabled = true;
            rend.material.SetColor("_BaseColor", Color.black);

            onK7CEntered?.Invoke();

            UpdateTVSound(K7PentacleClip);
        }
        rend.material.SetFloat("_Noise", 1f);
    }
}

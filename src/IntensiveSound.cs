using UnityEngine;

public class IntensiveSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip clip;

    private AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
        source.loop = true;
        source.clip = clip;
        // Starts silent, so the first Play with a positive volume starts the loop.
        source.volume = 0f;
    }

    /// <summary>
    /// Zero or less stops the loop; playback restarts only when coming up from zero volume, so
    /// repeated calls don't restart the clip.
    /// </summary>
    public void Play(float _volume)
    {
        if(_volume <= 0f)
        {
            source.volume = 0f;
            source.Stop();
            return;
        }

        if (_volume > 0f && source.volume <= 0f)
            source.Play();

        source.volume = _volume;
    }
}

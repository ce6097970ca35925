/*
 * Registers with TimeManager in Start and plays one of three clips for a bell count of 0, 1 or 2.
 * Any other count plays nothing.
 */
using UnityEngine;

public class Bell : MonoBehaviour
{
    AudioSource source;
    [SerializeField]
    AudioClip bellOnce;
    [SerializeField]
    AudioClip bellTwice;
    [SerializeField]
    AudioClip bellThrid;

    private void Start()
    {
        source = GetComponent<AudioSource>();

        // The source is fetched before registering, so the callback never finds it unset.
        TimeManager.getInstance.SetBellCallback(BellCallback);
    }

    void BellCallback(int _bellCount)
    {
        switch (_bellCount)
        {
            case 0:
                source.PlayOneShot(bellOnce);
                break;

            case 1:
                source.PlayOneShot(bellTwice);
                break;

            case 2:
                source.PlayOneShot(bellThrid);
                break;
        }
    }
}

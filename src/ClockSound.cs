/*
 * Plays alternating tock and tick clips at a rate set by TimeManager. A countdown starting at 1
 * drops by deltaTime times currentTimeScale times getScaleTime. Each time it goes below zero, the
 * next clip plays, pitched by currentTimeScale, and the countdown goes back to 1.
 */
using UnityEngine;

public class ClockSound : MonoBehaviour
{
    [SerializeField] private AudioClip audioTik;
    [SerializeField] private AudioClip audioTok;
    private AudioSource audioSource;
    private float currentTickValue = 1;
    /// <summary>
    /// Starting true makes the first clip played the tock, then they alternate.
    /// </summary>
    private bool audioTikPlayed = true;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with a scale product of 1, a clip plays about every second, and with 2, about
        // every half second. A product of zero or less never brings the countdown below zero, so
        // no sound plays.
        currentTickValue -= Time.deltaTime * (TimeManager.getInstance.currentTimeScale * TimeManager.getInstance.getScaleTime);

        //début de la seconde avec le TIK
        if(currentTickValue < 0 && audioTikPlayed == false)
        {
            audioSource.pitch = TimeManager.getInstance.currentTimeScale;
            audioSource.clip = audioTik;
            audioSource.Play();
            currentTickValue = 1;
            audioTikPlayed = true;
        }
        //la moitié de la seconde avec le TOK
        else if(currentTickValue < 0 && audioTikPlayed == true)
        {
            audioSource.pitch = TimeManager.getInstance.currentTimeScale;
            audioSource.clip = audioTok;
            audioSource.Play();
            currentTickValue = 1;
            audioTikPlayed = false;
        }
    }
}

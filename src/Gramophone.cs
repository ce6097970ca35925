/*
 * Runs a timed play cycle. StartPlay resets the timer, plays the disk clip when a disk is placed
 * or SetFinished was called, and locks the disk slot. Update then spins the lever and the disk
 * along their curves until the timer reaches its length, when the lever is reset and unlocked.
 */
using UnityEngine;

public class Gramophone : MonoBehaviour
{
    [SerializeField]
    Interractable lever;

    [SerializeField]
    float timer = 10;
    [SerializeField]
    float rotationCount = 8;
    [SerializeField]
    float diskRotationCount = 8;

    [SerializeField]
    AnimationCurve curve;
    [SerializeField]
    AnimationCurve diskCurve;
    float currentTimer;
    [SerializeField]
    Location locDisk;

    AudioSource source;
    [SerializeField]
    AudioClip clipFromDisk;

    bool isFinished = false;

    void Start()
    {
        // Starting at the full length keeps Update idle until StartPlay sets the timer to 0.
        currentTimer = timer;
        source = GetComponent<AudioSource>();
    }


    void Update()
    {
        if (currentTimer < timer)
        {
            currentTimer += Time.deltaTime;

            if (currentTimer >= timer)
            {
                lever.isInterractable = true;
                lever.transform.localRotation = Quaternion.Euler(0, 0, 0);

                // The slot reopens only when it is empty; a placed disk stays locked.
                if (locDisk.currentPlaceableLinked == null)
                {
                    locDisk.isInterractable = true;
                }
                return;
            }

            // With timer 10 at 5 seconds, InverseLerp gives 0.5, and a curve value of 0.5 with
            // rotationCount 8 gives 1440 degrees. LerpUnclamped lets curve values outside 0–1
            // overshoot.
            float lerp = Mathf.LerpUnclamped(0, rotationCount * 360, curve.Evaluate(Mathf.InverseLerp(0, timer, currentTimer)));

            lever.transform.localRotation = Quaternion.Euler(0, 0, lerp);
            locDisk.transform.localRotation = Quaternion.Euler(0, Mathf.LerpUnclamped(0, diskRotationCount * 360, diskCurve.Evaluate(Mathf.InverseLerp(0, timer, currentTimer))), 0);

        }
    }

    public void SetFinished()
    {
        isFinished = true;
    }

    public void StartPlay()
    {
        currentTimer = 0;

        if (locDisk.currentPlaceableLinked != null)
        {
            locDisk.currentPlaceableLinked.isInterractable = false;
            source.PlayOneShot(clipFromDisk);
        }
        else if (isFinished)
        {
            source.PlayOneShot(clipFromDisk);
        }

        locDisk.isInterractable = false;
    }
}

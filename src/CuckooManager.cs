/*
 * Rings four groups of cuckoo clocks in turn on a countdown. When the countdown reaches zero, the
 * current group's audio sources play and each one's Animator restarts the CuckooAnimation state.
 * The group index then advances, and timeBetweenClock is added back to the countdown. After the
 * fourth group, timeAfterSequence is added instead and the index wraps to 0, so the sequence
 * repeats. EndCuckoosEnigma stops the cycle.
 */
using UnityEngine;

public class CuckooManager : MonoBehaviour
{
    [SerializeField] private float timeBetweenClock;
    [SerializeField] private float timeAfterSequence;

    [SerializeField] private AudioSource[] firstCuckooClocks;
    [SerializeField] private AudioSource[] secondCuckooClocks;
    [SerializeField] private AudioSource[] thirdCuckooClocks;

    [SerializeField] private AudioSource[] fourthCuckooClocks;

    private bool cuckooClocksFinished;
    private int currentCuckooGroup;
    private float currentClockTime;

    void Start()
    {
        currentCuckooGroup = 0;
        currentClockTime = timeBetweenClock;
    }

    void Update()
    {

        // The flag and the zeroed timer set by EndCuckoosEnigma both keep the cycle from running
        // again. If timeBetweenClock is zero or less at start, no group ever rings.
        if (currentClockTime > 0 && cuckooClocksFinished == false)
        {
            currentClockTime -= Time.deltaTime;

            if (currentClockTime <= 0)
            {
                RingTheCorrectGroup();
            }
        }
    }

    public void EndCuckoosEnigma()
    {
        cuckooClocksFinished = true;
        currentClockTime = 0;
    }

    private void RingTheCorrectGroup()
    {
        switch (currentCuckooGroup)
        {
            case 0:
                for (int i = 0; i < firstCuckooClocks.Length; i++)
                {
                    firstCuckooClocks[i].Play();
                    // Playing layer 0 from normalized time 0.01 restarts the animation each time
                    // the group rings. Each clock's object needs an Animator.
                    firstCuckooClocks[i].gameObject.GetComponent<Animator>().Play("Base Layer.CuckooAnimation", 0, 0.01f);
                }
                break;
            case 1:
                for (int i = 0; i < secondCuckooClocks.Length; i++)
                {
                    secondCuckooClocks[i].Play();
                    secondCuckooClocks[i].gameObject.GetComponent<Animator>().Play("Base Layer.CuckooAnimation", 0, 0.01f);
                }
                break;
            case 2:
                for (int i = 0; i < thirdCuckooClocks.Length; i++)
                {
                    thirdCuckooClocks[i].Play();
                    thirdCuckooClocks[i].gameObject.GetComponent<Animator>().Play("Base Layer.CuckooAnimation", 0, 0.01f);
                }
                break;
            case 3:
                for (int i = 0; i < fourthCuckooClocks.Length; i++)
                {
                    fourthCuckooClocks[i].Play();
                    fourthCuckooClocks[i].gameObject.GetComponent<Animator>().Play("Base Layer.CuckooAnimation", 0, 0.01f);
                }
                break;
        }

        currentCuckooGroup++;
        if (currentCuckooGroup > 3)
        {
            currentCuckooGroup = 0;
            // Adding instead of assigning keeps this frame's overshoot. For example, -0.02 plus a
            // timeAfterSequence of 1.5 gives 1.48.
            currentClockTime += timeAfterSequence;
        }
        else
        {
            currentClockTime += timeBetweenClock;
        }
    }
}

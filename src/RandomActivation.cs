/*
 * Gives each TryToCall a random chance to invoke eventsToCall, after first letting
 * minimumCallBeforeStart calls pass without a roll. Start can make the first try. The finish flag
 * stops all later tries; disableCondition sets it after any try or after a successful call, and
 * SetToFinish sets it directly.
 */
using UnityEngine;
using UnityEngine.Events;

public class RandomActivation : MonoBehaviour
{
    [Range(0,1), SerializeField] private float probability = .5f;
    [SerializeField] private int minimumCallBeforeStart;
    [SerializeField] private UnityEvent eventsToCall;
    [SerializeField] private bool playOnAwake;
    [SerializeField] private bool playIfActive = true;
    [SerializeField] private DisableCondition disableCondition = DisableCondition.NeverDisable;

    public enum DisableCondition
    {
       DisableAfterTry, DisableAfterCall, NeverDisable
    }

    private int currentCallCount;
    private bool finish;

    void Start()
    {
        currentCallCount = 0;
        if (playOnAwake)
        {
            TryToCall();
        }
    }

    public void SetToFinish()
    {
        finish = true;
    }

    public void TryToCall()
    {
        if (!ActiveForPlay())
        {
            return;
        }

        if (finish)
            return;

        // Warm-up calls only count: with a minimum of 2, the first two calls return here, the
        // third makes the first roll, and none of these sets finish.
        if (currentCallCount < minimumCallBeforeStart)
        {
            currentCallCount++;
            return;
        }

        // With probability 0.5, about half the rolls fire; with 0, none do.
        if (Random.value < probability)
        {
            eventsToCall?.Invoke();
            if (disableCondition == DisableCondition.DisableAfterCall)
            {
                finish = true;
            }
        }
        
        // DisableAfterTry stops further tries after the first roll, whether or not the events
        // fired.
        if (disableCondition == DisableCondition.DisableAfterTry)
        {
            finish = true;
        }
    }

    private bool ActiveForPlay()
    {
        // With playIfActive off, tries run even while this component is disabled.
        if (!playIfActive) 
        {
            return true;
        }

        if (enabled)
        {
            return true;
        }
        return false;
    }
}

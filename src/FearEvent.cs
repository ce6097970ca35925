/*
 * Turns a sustained raycast into a scare event. Callers report hits through OnRaycast, and Update
 * counts how long the ray stays on the object. Once timeOnRaycastForEvent is reached, it waits
 * timeAfterOnRaycast more seconds before invoking onRaycastedEvent. Those seconds count while the
 * ray is on or while it is off, as playEventWhenRaycastIsOn chooses.
 */
using UnityEngine;
using UnityEngine.Events;

public class FearEvent : MonoBehaviour
{
    [SerializeField]
    private float minimumDistance = 3f;

    [Header("Raycast")]
    [SerializeField]
    private UnityEvent onRaycastedEvent;
    [SerializeField]
    [Tooltip("Temps que le raycast doit rester sur l'objet pour activer la suite de l'event")]
    private float timeOnRaycastForEvent;
    [SerializeField]
    [Tooltip("Temps apres que le raycast est sorti de l'objet pour activer la suite de l'event")]
    private float timeAfterOnRaycast;
    [SerializeField]
    [Tooltip("Active l'event que le raycast est dessus")]
    private bool playEventWhenRaycastIsOn;
    [SerializeField]
    private bool haveMinimumDistance;

    private float currentAfterRaycastedTime;
    private bool havePastRaycastTime;

    public bool raycasted { get; private set; }
    public float currentRaycastedTime { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        raycasted = false;
        currentRaycastedTime = 0f;
        Util.AssingLayer(gameObject, 10);
    }

    // Update is called once per frame
    void Update()
    {
        if (raycasted)
        {
            currentRaycastedTime += Time.deltaTime;

            // Reaching the threshold zeroes the on-object timer and arms the second stage. That
            // stage stays armed after the ray leaves, until the event fires.
            if(currentRaycastedTime >= timeOnRaycastForEvent)
            {
                currentRaycastedTime = 0f;
                havePastRaycastTime = true;

            }
        }
        else
        {
            currentRaycastedTime = 0f;
        }

        if (havePastRaycastTime)
        {
            // Example: with playEventWhenRaycastIsOn false, the after-timer runs only while the
            // ray is off the object. Looking back at it resets that timer to zero without
            // disarming.
            if (playEventWhenRaycastIsOn == raycasted)
            {
                currentAfterRaycastedTime += Time.deltaTime;
                if(currentAfterRaycastedTime >= timeAfterOnRaycast)
                {
                    currentAfterRaycastedTime = 0f;
                    havePastRaycastTime = false;

                    PlayFear();
                }
            }
            else
            {
                currentAfterRaycastedTime = 0f;
            }
        }

        // The flag covers a single frame, so callers must call OnRaycast every frame the ray stays
        // on for the timer to keep growing.
        raycasted = false;
    }

    private void PlayFear()
    {
        onRaycastedEvent?.Invoke();
    }

    /// <summary>
    /// With haveMinimumDistance off, any distance counts. With it on and the default of 3, a hit at
    /// 4 units is ignored.
    /// </summary>
    public void OnRaycast(float _distance)
    {
        if (!haveMinimumDistance || _distance <= minimumDistance)
        {
            raycasted = true;
        }
    }
}

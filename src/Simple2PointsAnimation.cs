/*
 * Moves the object between two local poses, zero and one, over animationTime, on position,
 * rotation or both depending on the two flags. currentAnimationTime doubles as progress: 0 means
 * zero and animationTime means one. GoToZeroState and GoToOneState only set the direction and fire
 * begin events. Update advances the timer and applies the curve; on arrival, SetMove snaps the
 * exact pose and fires end events.
 */
using UnityEngine;
using UnityEngine.Events;

public class Simple2PointsAnimation : MonoBehaviour
{
    [SerializeField, Tooltip("Vitesse de l'animation")] 
    private float animationTime = 1f;
    private float currentAnimationTime;
    private bool toZeroPosition = true;
    /// <summary>
    /// Set only when a move completes or is snapped, so during motion it still reports the last end
    /// reached.
    /// </summary>
    public bool isOnZeroPosition{get; private set;}



    [SerializeField]
    private UnityEvent onBeginMoving;
    [SerializeField]
    private UnityEvent onEndMoving;
    [SerializeField]
    private UnityEvent onBeginMoveToZero;
    [SerializeField]
    private UnityEvent onBeginMoveToOne;
    [SerializeField]
    private UnityEvent onEndMovingToZero;
    [SerializeField]
    private UnityEvent onEndMovingToOne;
    


    [Tooltip("Modifier la position")]
    public bool movePositions;
    [HideInInspector]
    public Vector3 stateZeroPosition;
    [HideInInspector]
    public Vector3 stateOnePosition;

    [Tooltip("Modifier la rotation")]
    public bool moveRotations;
    [HideInInspector]
    public Vector3 stateZeroRotation;
    [HideInInspector]
    public Vector3 stateOneRotation;



    [SerializeField, Tooltip("Courbe de l'animation")] 
    private AnimationCurve animationCurve;
    [SerializeField, Tooltip("Démarre à la position Zero")] 
    private bool startOnZero = true;
    [SerializeField, Tooltip("Retour auto à la position Zero")] 
    private bool backToZero = false;

    private void Awake()
    {
        // Snaps to the start pose; if that pose is one and backToZero is set, SetMove still starts
        // a return, and GoToZeroState fires its begin events.
        SetMoveWhitoutEvent(startOnZero);
    }
    private void Update()
    {
        // Both branches share one timer, so reversing partway continues from the current progress:
        // calling GoToZeroState halfway (0.5 of 1 s) counts down from 0.5.
        if (toZeroPosition)
        {
            if (currentAnimationTime > 0f)
            {
                currentAnimationTime -= Time.deltaTime;
                
                // Euler angles are interpolated per component, so 0° to 270° passes through 135°
                // rather than turning -90°.
                if (moveRotations)
                    transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(stateZeroRotation, stateOneRotation, animationCurve.Evaluate(Mathf.InverseLerp(0f, animationTime, currentAnimationTime))));
                
                if (movePositions)
                    transform.localPosition = Vector3.LerpUnclamped(stateZeroPosition, stateOnePosition, animationCurve.Evaluate(Mathf.InverseLerp(0f, animationTime, currentAnimationTime)));
                
                if (currentAnimationTime <= 0f)
                {
                    currentAnimationTime = 0f;
                    SetMove(toZeroPosition, true);
                }
            }
        }
        else
        {
            // Example with 1 s and a linear curve: 0.25 s after GoToOneState the pose is a quarter
            // of the way to one.
            if (currentAnimationTime < animationTime)
            {
                currentAnimationTime += Time.deltaTime;

                if (moveRotations)
                    transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(stateZeroRotation, stateOneRotation, animationCurve.Evaluate(Mathf.InverseLerp(0f, animationTime, currentAnimationTime))));
                
                if (movePositions)
                    transform.localPosition = Vector3.LerpUnclamped(stateZeroPosition, stateOnePosition, animationCurve.Evaluate(Mathf.InverseLerp(0f, animationTime, currentAnimationTime)));

                if (currentAnimationTime >= animationTime)
                {
                    currentAnimationTime = animationTime;
                    SetMove(toZeroPosition, true);
                }
            }
        }
    }
    /// <summary>
    /// Same snap as SetMove, with the end events suppressed.
    /// </summary>
    public void SetMoveWhitoutEvent(bool _onZero) => SetMove(_onZero, false);
    private void SetMove(bool _onZero, bool _callEvent)
    {
        toZeroPosition = _onZero;
        isOnZeroPosition = toZeroPosition;
        if (toZeroPosition)
        {

            if (moveRotations)
                transform.localRotation = Quaternion.Euler(stateZeroRotation);
                
            if (movePositions)
                transform.localPosition = stateZeroPosition;

            // Setting the timer to the matching end keeps Update idle until a new direction is
            // requested.
            currentAnimationTime = 0f;

            if (_callEvent)
            {
                if (onEndMoving != null)
                    onEndMoving.Invoke();
                if (onEndMovingToZero != null)
                    onEndMovingToZero.Invoke();
            }
        }
        else
        {
            if (moveRotations)
                transform.localRotation = Quaternion.Euler(stateOneRotation);
            
            if (movePositions)
                transform.localPosition = stateOnePosition;

            currentAnimationTime = animationTime;

            if (_callEvent)
            {
                if (onEndMoving != null)
                    onEndMoving.Invoke();
                if (onEndMovingToOne != null)
                    onEndMovingToOne.Invoke();
            }
            
            // After reaching one, backToZero reverses at once; the events for arriving at one fire
            // first.
            if (backToZero)
                GoToZeroState();
        }
    }

    /// <summary>
    /// Decides by the requested direction, so it can reverse a move in progress.
    /// </summary>
    public void GoToSwitchState()
    {
        if (toZeroPosition)
            GoToOneState();
        else
            GoToZeroState();
    }

    public void GoToZeroState()
    {
        // Already heading to or resting at zero: nothing changes and no events fire.
        if (toZeroPosition)
            return; 
 
        toZeroPosition = true; 

        if (onBeginMoving != null) 
            onBeginMoving.Invoke(); 
        if (onBeginMoveToZero != null) 
            onBeginMoveToZero.Invoke(); 
    }
    public void GoToOneState() 
    { 
        if (!toZeroPosition) 
            return; 
 
        toZeroPosition = false; 

        if (onBeginMoving != null) 
            onBeginMoving.Invoke(); 
        if (onBeginMoveToOne != null) 
            onBeginMoveToOne.Invoke(); 
    } 
}

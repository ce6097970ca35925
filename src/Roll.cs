/*
 * Turns the object about one local axis in stepCount equal steps, e.g. 60° each for 6 steps.
 * OneStepUp and OneStepDown only start a timed animation; Update interpolates through
 * RotationUpdate. When the timer ends, SetMove commits the new position with wraparound and fires
 * onEndMoving. SetToPosition snaps without animation or events. The other two axes always keep
 * their angles from the rotation read in Awake.
 */
using UnityEngine;
using UnityEngine.Events;

public class Roll : MonoBehaviour
{
    public enum RotationAxis
    {
        X,
        Y,
        Z
    }

    [SerializeField]
    private int stepCount = 6;
    [SerializeField, Tooltip("Vitesse de l'animation")] 
    private float animationTime = 1f;
    private float currentAnimationTime;
    private float rotationStepValue {get => 360f / stepCount;}
    /// <summary>
    /// Index in 0..stepCount-1; the shown angle is this value times rotationStepValue.
    /// </summary>
    public int currentPosition {get; private set;}

    private bool toUp = true;
    private Vector3 originRotation;

    [SerializeField]
    private UnityEvent onEndMoving;
    [SerializeField]
    private UnityEvent onBeginMoving;

    [SerializeField, Tooltip("Courbe de l'animation")] 
    private AnimationCurve animationCurve;
    [SerializeField, Tooltip("Démarre à la position Zero")] 
    private int beginOnPosition;
    [SerializeField]
    private bool startOnRandomPosition;
    [SerializeField]
    private RotationAxis rotationAxis = RotationAxis.X;

    private void Awake()
    {
        // Random.Range with ints excludes the upper bound, giving 0..stepCount-1.
        if (startOnRandomPosition)
            currentPosition = Random.Range(0, stepCount);
        else
            currentPosition = beginOnPosition;

        // Captured once; every later snap rebuilds the rotation from these values, so the original
        // angle on the chosen axis is discarded.
        originRotation = transform.localRotation.eulerAngles;
        switch (rotationAxis)
        {
            case RotationAxis.X:
                transform.localRotation = Quaternion.Euler(new Vector3(rotationStepValue * currentPosition, originRotation.y, originRotation.z));
                break;
            case RotationAxis.Y:
                transform.localRotation = Quaternion.Euler(new Vector3(originRotation.x, rotationStepValue * currentPosition, originRotation.z));
                break;
            case RotationAxis.Z:
                transform.localRotation = Quaternion.Euler(new Vector3(originRotation.x, originRotation.y, rotationStepValue * currentPosition));
                break;
            default:
                return;
        }
    }
    private void Update()
    {
        // A positive timer means an animation is running; step requests are ignored until it
        // returns to zero.
        if (currentAnimationTime > 0f)
        {
            currentAnimationTime -= Time.deltaTime;
            RotationUpdate();
            if (currentAnimationTime <= 0f)
            {
                // Clamped to zero so the next OneStepUp or OneStepDown can start.
                currentAnimationTime = 0f;
                SetMove(true, toUp);
            }
        }
    }
    private void RotationUpdate()
    {
        // step points to the neighbouring position being approached, +1 or -1.
        int step = (toUp) ? 1 : -1;
        
        switch (rotationAxis)
        {
            case RotationAxis.X:
                // Arguments run from target to current, and the curve takes the remaining
                // fraction. At the start t=1, so a curve worth 1 there shows the current angle; at
                // t=0 it shows the target. E.g. 6 steps, position 2, stepping up: 120° at the
                // start to 180° at the end. LerpUnclamped lets curve values outside 0..1
                // overshoot.
                transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(new Vector3(rotationStepValue * (currentPosition + step), originRotation.y, originRotation.z),
                                                                                 new Vector3(rotationStepValue * (currentPosition), originRotation.y, originRotation.z),
                                                                                 animationCurve.Evaluate(Mathf.InverseLerp(0f, animationTime, currentAnimationTime))));
                break;
            case RotationAxis.Y:
                transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(new Vector3(originRotation.x, rotationStepValue * (currentPosition + step), originRotation.z),
                                                                                 new Vector3(originRotation.x, rotationStepValue * (currentPosition), originRotation.z),
                                                                                 animationCurve.Evaluate(Mathf.InverseLerp(0f, animationTime, currentAnimationTime))));
                break;
            case RotationAxis.Z:
                transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(new Vector3(originRotation.x, originRotation.y, rotationStepValue * (currentPosition + step)),
                                                                                 new Vector3(originRotation.x, originRotation.y, rotationStepValue * (currentPosition)),
                                                                                 animationCurve.Evaluate(Mathf.InverseLerp(0f, animationTime, currentAnimationTime))));
                break;
            default:
                return;
        }
    }
    private void SetMove(bool _callEvent, bool _toUp)
    {
        // Direction comes from the toUp field set by OneStepUp or OneStepDown. Wrap example with 6
        // steps: up from 5 animates to 360° and then becomes 0 (0°). Down from 0 animates to -60°
        // and then becomes 5 (300°). Both pairs are the same orientation, so the snap shows no
        // jump.
        if (toUp)
        {
            currentPosition++;
            if (currentPosition >= stepCount)
                currentPosition = 0;
        }
        else{
            currentPosition--;
            if (currentPosition < 0)
                currentPosition = stepCount - 1;
        }
        switch (rotationAxis)
        {
            case RotationAxis.X:
                transform.localRotation = Quaternion.Euler(new Vector3(rotationStepValue * currentPosition, originRotation.y, originRotation.z));
                break;
            case RotationAxis.Y:
                transform.localRotation = Quaternion.Euler(new Vector3(originRotation.x, rotationStepValue * currentPosition, originRotation.z));
                break;
            case RotationAxis.Z:
                transform.localRotation = Quaternion.Euler(new Vector3(originRotation.x, originRotation.y, rotationStepValue * currentPosition));
                break;
            default:
                break;
        }
        // Fires only when _callEvent is true; Update always passes true.
        if (_callEvent)
        {
            if (onEndMoving != null)
                    onEndMoving.Invoke();
        }
    }
    public void OneStepUp()
    {
        // Requests made during an animation are dropped, not queued.
        if (currentAnimationTime <= 0f)
        {
            toUp = true;

            // Setting the full duration restarts the countdown that Update consumes.
            currentAnimationTime = animationTime;

            if (onBeginMoving != null)
                onBeginMoving.Invoke();
        }
    }
    public void OneStepDown()
    {
        if (currentAnimationTime <= 0f)
        {
            toUp = false;

            currentAnimationTime = animationTime;

            if (onBeginMoving != null)
                onBeginMoving.Invoke();
        }
    }
    public void SetToPosition(int _position)
    {
        // Out-of-range values are clamped, e.g. 9 with 6 steps becomes 5; there is no animation or
        // event, and a running animation keeps going from the new position.
        currentPosition = Mathf.Clamp(_position, 0, stepCount - 1);

        switch (rotationAxis)
        {
            case RotationAxis.X:
                transform.localRotation = Quaternion.Euler(new Vector3(rotationStepValue * currentPosition, originRotation.y, originRotation.z));
                break;
            case RotationAxis.Y:
                transform.localRotation = Quaternion.Euler(new Vector3(originRotation.x, rotationStepValue * currentPosition, originRotation.z));
                break;
            case RotationAxis.Z:
                transform.localRotation = Quaternion.Euler(new Vector3(originRotation.x, originRotation.y, rotationStepValue * currentPosition));
                break;
            default:
                break;
        }
    }
}

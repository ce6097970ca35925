/*
 * Moves this object through a looped list of local positions, easing each move with animationCurve
 * over animationTime seconds.
 */
using UnityEngine;

public class Tirroir : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Vitesse de l'animation")]
    private float animationTime = 1.0f;

    [SerializeField]
    private Vector3[] positions;

    [SerializeField]
    [Tooltip("Courbe de l'animation")]
    private AnimationCurve animationCurve;

    private int currentPosition;
    private Vector3 lastPosition;
    private Vector3 nextPosition;

    private float currentAnimationTime;

    private void Start()
    {
        if (positions.Length < 2)
        {
            Debug.LogError("Pas assez de positions !");
            enabled = false;
        }

        nextPosition = positions[0];
        lastPosition = positions[positions.Length - 1];

        // Starting at animationTime means no move plays until MoveToNextPosition is called; the
        // first call moves from positions[0] to positions[1].
        currentAnimationTime = animationTime;
    }

    private void Update()
    {
        if (currentAnimationTime < animationTime)
        {
            currentAnimationTime += Time.deltaTime;
            // InverseLerp clamps progress to 0 to 1, and LerpUnclamped lets curve values outside
            // that range overshoot the positions.
            transform.localPosition = Vector3.LerpUnclamped(lastPosition, nextPosition, animationCurve.Evaluate(Mathf.InverseLerp(0, animationTime, currentAnimationTime)));
        }
    }

    public void MoveToNextPosition()
    {
        // The new start is the previous target, not the current transform position.
        lastPosition = nextPosition;

        currentPosition++;
        if (currentPosition >= positions.Length)
        {
            currentPosition = 0;
        }

        currentAnimationTime = 0f;

        nextPosition = positions[currentPosition];
    }
}

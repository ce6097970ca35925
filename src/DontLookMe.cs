/*
 * Tracks whether the player is looking toward this object. Each frame a child pivot, created in
 * Start, turns toward the PlayerMotor. The player's forward direction is then expressed in that
 * pivot's local space. isViewed is true when the player is within minDistance or is not facing
 * away from the object.
 */
using UnityEngine;

public class DontLookMe : MonoBehaviour
{
    [SerializeField]
    private float minDistance = 1f;
    [SerializeField]
    private float maxDistance = 10f;

    [SerializeField]
    private float timeOnUnlook;

    private Transform relativeViewPoint;
    private Transform target;

    public bool isViewed { get; private set; }

    void Start()
    {
        relativeViewPoint = new GameObject("relative").transform;
        relativeViewPoint.parent = transform;
        relativeViewPoint.localPosition = Vector3.zero;
        target = FindObjectOfType<PlayerMotor>().transform;
        isViewed = true; 
    }

    void Update()
    {
        relativeViewPoint.LookAt(target.position);
        Vector3 relativeTarget = relativeViewPoint.InverseTransformDirection(target.forward);

        // Example: the player stands 5 units away (beyond the default minDistance of 1) and faces
        // straight away, so z is near 1 and isViewed becomes false. Turning round drops z below
        // 0.08 and sets it true again.
        Look(!(Vector3.Distance(transform.position, target.position) > minDistance) || !(relativeTarget.z > 0.08f));
    }

    private void Look(bool _look)
    {
        if (_look)
        {
            if (!isViewed)
            {
                isViewed = true;
            }
        }
        else
        {
            if (isViewed)
            {
                isViewed = false;
            }
        }
    }
}

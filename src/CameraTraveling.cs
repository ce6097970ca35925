/*
 * Moves the child camera's local position and rotation from pointA to pointB over travelingTime
 * seconds, with travelingCurve shaping the progress. When time runs out, the camera snaps exactly
 * to pointB. With loop set, the two points are swapped and the timer restarts, so the camera
 * travels back and forth; otherwise Update stops doing work. Gizmos draw each point's forward
 * direction.
 */
using UnityEngine;

public class CameraTraveling : MonoBehaviour
{
    private Camera cam;

    [SerializeField]
    private float travelingTime = 1;
    /// <summary>
    /// Elapsed seconds of the current leg; once it reaches travelingTime, Update skips all work
    /// unless loop has reset it.
    /// </summary>
    private float currentTime;

    [SerializeField]
    private Transform pointA;
    [SerializeField]
    private Transform pointB;

    [SerializeField]
    private AnimationCurve travelingCurve;

    [SerializeField]
    private bool loop;

    // Start is called before the first frame update
    void Start()
    {
        cam = GetComponentInChildren<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        if (currentTime < travelingTime)
        {
            currentTime += Time.deltaTime;

            // LerpUnclamped lets curve values outside 0–1 overshoot the endpoints. Example: with
            // travelingTime 2 and currentTime 0.5, InverseLerp gives 0.25, which is passed through
            // the curve.
            cam.transform.localPosition = Vector3.LerpUnclamped(
                pointA.localPosition,
                pointB.localPosition,
                travelingCurve.Evaluate(Mathf.InverseLerp(0, travelingTime, currentTime))
            );

            cam.transform.localRotation = Quaternion.LerpUnclamped(
                pointA.localRotation,
                pointB.localRotation,
                travelingCurve.Evaluate(Mathf.InverseLerp(0, travelingTime, currentTime))
            );

            if (currentTime >= travelingTime)
            {
                // The snap makes the leg end exactly on pointB even when the curve does not end at
                // 1.
                cam.transform.localRotation = pointB.localRotation;
                cam.transform.localPosition = pointB.localPosition;
                if (loop)
                {
                    // Swapping the references reverses the next leg; the gizmo colours then swap
                    // between the two objects too.
                    Transform tmpTransform = pointA;
                    pointA = pointB;
                    pointB = tmpTransform;
                    // Restarting at 0 drops the time left over from the last frame.
                    currentTime = 0;
                }
            }
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        
        // pointA's forward is drawn 2 units long in blue and pointB's 1 unit long in red.
        Gizmos.DrawLine(pointA.position, pointA.position + pointA.forward * 2);
        
        
        Gizmos.color = Color.red;

        Gizmos.DrawLine(pointB.position, pointB.position + pointB.forward * 1);
    }
}

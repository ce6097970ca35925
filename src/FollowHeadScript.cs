/*
 * Turns a head transform toward the player's camera, which is fetched from GameManager in Start,
 * and can clamp the head's local Euler angles per axis. Start also creates a child helper
 * transform at this object's origin. Each Update aims the helper at the camera and compares the
 * camera's facing against it. When the camera is more than 1 unit away and facing away beyond
 * relativeZ, the head snaps with LookToPlayer. Otherwise it eases in with LookToPlayerSlowly and
 * onViewEvent fires on every such frame. With alwaysFollow set, it always snaps; with follow off,
 * nothing runs.
 */
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.Events;
public class FollowHeadScript : MonoBehaviour
{
    [SerializeField] private Transform head;
    [SerializeField] private float min_X, max_X, min_Y, max_Y, min_Z, max_Z, relativeZ = 0.1f, slowlyFollowSpeed = 0.01f;
    private Transform target;
    [SerializeField] private bool follow, freeMovement, alwaysFollow;
    [SerializeField] private UnityEvent onViewEvent;

    private Transform relativeViewPoint;
    private Animator animator;
    void Start()
    {
        animator = GetComponent<Animator>();
        relativeViewPoint = new GameObject("relative").transform;
        relativeViewPoint.parent = transform;
        relativeViewPoint.localPosition = Vector3.zero;
        target = GameManager.getInstance.getPlayerMotor.getCameraTransform;
    }

    void Update()
    {
        if (!follow)
        {
            return;
        }
        
        if(alwaysFollow)
        {
            LookToPlayer();
            return;
        }

        relativeViewPoint.LookAt(target.position);

        // The helper's +Z points from this object to the camera, so z near 1 means the camera
        // looks away from this object and near -1 means it looks straight at it.
        Vector3 relativeForward = relativeViewPoint.InverseTransformDirection(target.forward);

        if (Vector3.Distance(transform.position, target.position) > 1 && relativeForward.z > relativeZ)       
        {
            LookToPlayer();
        }
        else
        {
            LookToPlayerSlowly();
            onViewEvent?.Invoke();
        }
    }

    public void LookToPlayer()
    {
        head.LookAt(target.position);
      
            if (!freeMovement)
            {
                // Same per-axis clamp as in LookToPlayerSlowly, applied in local space after the
                // world-space LookAt.
                float xValue = ClampAxis(head.localRotation.eulerAngles.x, min_X, max_X);
                float yValue = ClampAxis(head.localRotation.eulerAngles.y, min_Y, max_Y);
                float zValue = ClampAxis(head.localRotation.eulerAngles.z, min_Z, max_Z);
                head.localRotation = Quaternion.Euler(xValue, yValue, zValue);
            }

    }
    private void LookToPlayerSlowly()
    {
        // Blends a fixed fraction each frame: at slowlyFollowSpeed 0.01 the head covers 1% of the
        // remaining rotation per frame.
        head.rotation = Quaternion.Lerp(head.rotation, relativeViewPoint.rotation, slowlyFollowSpeed);
        if (!freeMovement)
        {
            float xValue = ClampAxis(head.localRotation.eulerAngles.x, min_X, max_X);
            float yValue = ClampAxis(head.localRotation.eulerAngles.y, min_Y, max_Y);
            float zValue = ClampAxis(head.localRotation.eulerAngles.z, min_Z, max_Z);
            head.localRotation = Quaternion.Euler(xValue, yValue, zValue);
        }
    }

    /// <summary>
    /// Euler angles arrive in 0–360, so angles above 180 count as the negative side. Example with
    /// min 330 and max 30: angle 300 becomes 330, 45 becomes 30, and 350 or 10 pass unchanged.
    /// </summary>
    private static float ClampAxis(float _angle, float _min, float _max)
    {
        float value = 0;
        if (_angle <= _min && _angle > 180)
        {
            value = _min;
        }
        else if (_angle >= _max && _angle < 180)
        {
            value = _max;
        }
        else
        {
            value = _angle;
        }
        return value;
    }
}

/*
 * Makes a painting's eyes track the camera. While following is on, each frame writes the camera's
 * horizontal offset, taken in the painting's local space, to the material's _EyesX value.
 */
using UnityEngine;

public class FollowingEyesPaint : MonoBehaviour
{
    [SerializeField]
    private float min_angle = -0.08f;
    [SerializeField]
    private float max_angle = 0.08f;
    [SerializeField]
    private float angle_y = 5f;
    [SerializeField]
    private float relativeValue = 0.5f;
    [SerializeField]
    private float unfollowSpeedMiltiplier = 2;

    private Renderer rend;
    private bool follow = true;
    private Transform target;

    private void Start()
    {
        target = GameManager.getInstance.getPlayerMotor.getCameraTransform;
        rend = GetComponent<Renderer>();
    }
    public void Follow(bool _follow)
    {
        follow = _follow;
    }

    private void Update()
    {
        if (follow)
        {
            LookToPlayer();
        }
    }

    private void LookToPlayer()
    {
        Vector3 positionInTransformSpace = transform.InverseTransformPoint(target.position);
        // Local x is scaled, then clamped. For example, x = 1 with relativeValue 0.5 gives 0.5,
        // which the default max_angle clamps to 0.08.
        rend.material.SetFloat("_EyesX", Mathf.Clamp(positionInTransformSpace.x * relativeValue, min_angle, max_angle));

    }
}

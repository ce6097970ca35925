/*
 * Turns this object each frame to face the player camera around the vertical axis only. It keeps
 * just the yaw that LookAt produces and drops pitch and roll.
 */
using UnityEngine;

public class FollowAxisY : MonoBehaviour
{
    private Transform target;

    void Start()
    {
        target = GameManager.getInstance.getPlayerMotor.getCameraTransform;
    }

    void Update()
    {
        transform.LookAt(target.position);
        transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y, 0f);
    }
}

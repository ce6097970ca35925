/*
 * While any collider stays in the trigger sphere, sends the player's SetZCamera a value that grows
 * as the player nears the centre. closeness runs from 0 at the radius to 1 at the centre, and is
 * then divided by the diameter and scaled by force.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class ZCameraModifier : MonoBehaviour
{
    [SerializeField]
    private float force = 1f;

    private SphereCollider coll;

    // Start is called before the first frame update
    private void Start()
    {
        coll = GetComponent<SphereCollider>();
    }

    private void OnTriggerStay(Collider other)
    {
        float closeness = 1f - Mathf.Clamp(Vector3.Distance(transform.position, GameManager.getInstance.getPlayerMotor.transform.position) / coll.radius, 0f, 1f);

        // Example: with radius 2 and force 1, a player 1 unit from the centre gives 0.5 / 4 =
        // 0.125.
        GameManager.getInstance.getPlayerMotor.SetZCamera(closeness / (coll.radius * 2) * force);
    }
}

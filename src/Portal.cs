/*
 * When the player enters this trigger, moves the player to the paired portal at the same offset
 * and points the PortalCamera's pair of portals at the two ends. Marking the other portal as
 * teleporting stops the arrival from sending the player straight back; an exit clears the flag.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{
    [SerializeField]
    private Portal otherPortal;

    [SerializeField]
    private PortalCamera portalCamera;

    private Transform player;

    private bool isOnTeleport;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerMotor>().transform;
    }

    // Update is called once per frame
    void Update() { }

    private void OnTriggerEnter(Collider other)
    {
        if (!isOnTeleport && other.transform == player)
        {
            // Example: portal at (0,0,0), player at (1,0,0), other portal at (10,0,0); the player
            // lands at (11,0,0). Only position carries over, not rotation.
            Vector3 playerOffset = transform.position - player.position;
            player.position = otherPortal.transform.position - playerOffset;
            portalCamera.currentPortal = otherPortal.transform;
            portalCamera.targetPortal = transform;
            otherPortal.isOnTeleport = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Cleared on any collider's exit, not only the player's.
        isOnTeleport = false;
    }
}

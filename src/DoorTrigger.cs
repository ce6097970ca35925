/*
 * Drives a door between two Room objects. Update tracks which side of the door the player in the
 * trigger stands on. TryToOpenDoor activates the room on the other side and raises onOpenEvent, or
 * raises onCantOpenEvent while the door is locked. OnDoorClosed deactivates that room again.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider))]
public class DoorTrigger : MonoBehaviour
{
    [SerializeField, Tooltip("Events appelé lors de la sortie du trigger")]
    private UnityEvent onTriggerExit;
    [SerializeField]
    private UnityEvent onCantOpenEvent;
    [SerializeField]
    private UnityEvent onOpenEvent;

    [SerializeField]
    private Room roomBehind;

    [SerializeField]
    private Room roomBack;

    [SerializeField]
    private Simple2PointsAnimation doorAnimation;

    [SerializeField]
    private bool canOpenDoor = true;

    /// <summary>
    /// Keeps its value from the last frame a collider was inside, so OnDoorClosed after the player
    /// has left uses the side they were last on.
    /// </summary>
    bool isBehind;
    Transform linkPlayer;

    [SerializeField]
    private bool opti_relativeOnZ = true;


    [SerializeField]
    private SoundData unlockClip;
    [SerializeField]
    private AudioRandomiser lachtAudio;

    private void Start()
    {
        if(roomBehind == null)
        {
            Debug.LogWarning("roomBehind n'est pas assigné");
        }

        if(roomBack == null)
        {
            Debug.LogWarning("roomBack n'est pas assigné");

        }

        GetComponent<Collider>().isTrigger = true;
        Util.AssingLayer(gameObject, 12, false);
    }

    private void Update()
    {
        if (linkPlayer == null)
        {
            doorAnimation.GoToZeroState();
            return;
        }


        Vector3 _local = transform.InverseTransformPoint(linkPlayer.position);
        // A negative local z (or x) means the player is behind the door. For example, local z of
        // -0.5 makes roomBack the room to open.
        if(opti_relativeOnZ)
        {
            isBehind = _local.z < 0;
        }
        else
        {
            isBehind = _local.x < 0;
        }
    }

    /// <summary>
    /// Takes any entering collider with no filtering here; exit clears it whichever collider
    /// leaves.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
            linkPlayer = other.transform;
    }
    void OnTriggerExit(Collider other)
    {
        if (onTriggerExit != null)
            onTriggerExit.Invoke();

            linkPlayer = null;
    }


    public void TryToOpenDoor()
    {
        if (linkPlayer == null)
            return;



        if (canOpenDoor)
        {
            if (isBehind)
            {
                roomBack?.ActiveRoom(true);
            }
            else
            {
                roomBehind?.ActiveRoom(true);
            }

            if (onOpenEvent != null)
            {
                onOpenEvent.Invoke();
            }
        }
        else
        {
            if (onCantOpenEvent != null)
            {
                onCantOpenEvent.Invoke();
            }
        }

    }

    public void UnlockDoor(bool _unlock)
    {
        canOpenDoor = _unlock;
    }

    /// <summary>
    /// event
    /// </summary>
    public void OnDoorClosed()
    {
        // Uses the same side test as TryToOpenDoor, so the room hidden is the one that was opened.
        if(isBehind)
        {
            roomBack?.ActiveRoom(false);
        }
        else
        {
            roomBehind?.ActiveRoom(false);
        }    }
}

/*
 * Chains rooms together through doors. The first time a door opens, TeleportRoom moves and turns
 * the next TeleportableRoom so its chosen door point sits on this door. It then activates that
 * room and has it spawn doors at its other points, each wired to its own room, the room left
 * behind and a next room. Opening also locks the current room's other doors and passes the
 * previous room's doors to LockDoors.
 */
using UnityEngine;
using UnityEngine.Events;

public class DoorTeleport : MonoBehaviour
{
    [SerializeField, Tooltip("Events appelé lors de la sortie du trigger")]
    private UnityEvent onTriggerExit;
    [SerializeField]
    private UnityEvent onOpenEvent;
    [SerializeField]
    private Simple2PointsAnimation doorAnimation;

    [SerializeField]
    private TeleportableRoom currentRoom;

    [SerializeField]
    private int currentDoorNumber;
    [SerializeField]
    private TeleportableRoom teleportableRoom;

    [SerializeField]
    private int doorNumber;

    [SerializeField]
    private bool linkToRoom;

    /// <summary>
    /// Set by the trigger or by SetPlayerFormStayOpen. While it is null and autoClose is on, Update
    /// keeps resetting the animation and TryToOpenDoor refuses to open.
    /// </summary>
    Transform linkPlayer;
    bool isBehind;

    [SerializeField]
    private bool autoClose = true;

    TeleportableRoom backWayRoom;

    private bool isLocked;
    private bool haveTeleportRoom;

    private void Start()
    {
        GetComponent<Collider>().isTrigger = true;
        Util.AssingLayer(gameObject, 12, false);
    }

    public void SetPlayerFormStayOpen(Transform _player)
    {
        linkPlayer = _player;
    }


    private void Update()
    {
        if(!autoClose)
            return;

        if(linkPlayer ==  null)
        {   
            doorAnimation.GoToZeroState();
            return;
        }


        Vector3 _local = transform.InverseTransformPoint(linkPlayer.position);
        isBehind = _local.z < 0;
    }

    public void SetNextTeleportRoom(TeleportableRoom _teleportableRoom, int _doorNumber)
    {
        this.teleportableRoom = _teleportableRoom;
        this.doorNumber = _doorNumber;
        
    }

    public void SetCurrentTeleportRoom(TeleportableRoom _teleportableRoom, int _doorNumber, TeleportableRoom _backWayRoom)
    {
        currentRoom = _teleportableRoom;
        currentDoorNumber = _doorNumber;
        this.backWayRoom = _backWayRoom;
    }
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
        // Without autoClose the door opens even when nobody is in the trigger.
        if (linkPlayer == null)
        {
            if (autoClose)
            {
                return;
            }
        }

        if(isLocked)
        {
            return;
        }

        // The room is moved only on the first opening; later openings just raise onOpenEvent.
        if (!haveTeleportRoom)
        {
            TeleportRoom();
            haveTeleportRoom = true;
        }

        if (onOpenEvent != null)
        {
            onOpenEvent.Invoke();
        }

    }


    public void TeleportRoom()
    {


        TeleportRoomManager.DeleteDoorList();

        LockDoorInBackRoom();
        currentRoom.LockDoors(this);

        // Position comes before rotation. The door point's local offset only lands on this door
        // once the next Rotate zeroes the room's yaw, assuming a Y-only rotation and unit scale.
        // RotateAround then turns the room about that point, so it stays in place.
        Vector3 _local = teleportableRoom.doorPoints[doorNumber].transform.localPosition;

        teleportableRoom.transform.position = (transform.position - _local);

        teleportableRoom.transform.Rotate(Vector3.up, - teleportableRoom.transform.rotation.eulerAngles.y);
        Vector3 _rotY = -teleportableRoom.doorPoints[doorNumber].transform.localRotation.eulerAngles + (currentRoom.transform.rotation.eulerAngles + currentRoom.doorPoints[currentDoorNumber].transform.localRotation.eulerAngles);

        // The extra 180 makes the new door face back at this one. For example, current room yaw
        // 90, current door local yaw 0 and target door local yaw 90 give 90 + 0 - 90 + 180 = 180
        // degrees.
        teleportableRoom.transform.RotateAround(teleportableRoom.doorPoints[doorNumber].transform.position, Vector3.up, _rotY.y +180);


        teleportableRoom.gameObject.SetActive(true);

        //La Porte par laquelle on vient ne se crée pas 
        teleportableRoom.CreateDoorExcept(doorNumber, currentRoom);

        if (linkToRoom)
        {
            transform.parent = teleportableRoom.transform;
        }
    }

    private void OnDisable()
    {
        if(linkToRoom)
        {
            Destroy(this.gameObject);
        }
    }

    private void LockDoorInBackRoom()
    {
        backWayRoom?.LockDoors();
    }

    public void HideBackRoom()
    {
        currentRoom.gameObject.SetActive(false);
    }

    public void LockOpeningDoor()
    {
        isLocked = true;
    }
}

/*
 * A room that DoorTeleport moves into place. CreateDoorExcept spawns a door at each door point
 * except the one entered through. Each door is wired to this room, the room left behind and a next
 * room from the manager. LockDoors later locks and queues those doors and hides the room.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeleportableRoom : MonoBehaviour
{
    [SerializeField]
    public Transform[] doorPoints;
    [SerializeField]
    private DoorTeleport door;

    [SerializeField]
    private TeleportRoomManager manager;

    [SerializeField]
    GameObject[] _toReactive;

    private Calendar calendar;

    private List<DoorTeleport> spawnedDoors = new List<DoorTeleport>();

    private void Start()
    {
        if (manager == null)
        {
            Debug.LogWarning("Le Manager n'est pas assigné !");
            this.enabled = false;
        }

        // Includes inactive children, since the calendar is only switched on in SetCalendarValue.
        calendar = GetComponentInChildren<Calendar>(true);
    }

    public void SetCalendarValue(int _value)
    {
        calendar.gameObject.SetActive(true);
        calendar.SetValue(_value);
    }

    public int GetRandomDoorInt()
    {
        // Integer Range excludes the maximum, so 4 door points give an index from 0 to 3.
        return Random.Range(0, doorPoints.Length);
    }

    public void CreateDoorExcept(int _except, TeleportableRoom _exceptRoom)
    {
        for (int _iReactive = 0; _iReactive < _toReactive.Length; _iReactive++)
        {
            _toReactive[_iReactive].SetActive(true);
        }
        manager.SetCalendar(this);
        for (int i = 0; i < doorPoints.Length; i++)
        {
            if (i != _except)
            {
                DoorTeleport _door = Instantiate(door, doorPoints[i].position, doorPoints[i].rotation);
                _door.SetCurrentTeleportRoom(this, i, _exceptRoom);

                NextRoomStruct _nextRoom = manager.GetNextRoom(this, i);
                _door.SetNextTeleportRoom(_nextRoom.room, _nextRoom.door);

                spawnedDoors.Add(_door);
            }
        }
    }

    public void LockDoors()
    {
        for (int i = 0; i < spawnedDoors.Count; i++)
        {
            // HideBackRoom deactivates this room, since every spawned door's current room is this
            // one.
            spawnedDoors[i].HideBackRoom();
            spawnedDoors[i].LockOpeningDoor();
            TeleportRoomManager.AddDoorToDespawn(spawnedDoors[i]);

        }
    }    
    
    public void LockDoors(DoorTeleport _except)
    {
        for (int i = 0; i < spawnedDoors.Count; i++)
        {
            // The door just used stays openable while the rest are locked.
            if(spawnedDoors[i] != _except)
                spawnedDoors[i].LockOpeningDoor();
        }
    }
}

[System.Serializable]
public struct NextRoomStruct
{
    public TeleportableRoom room;
    public int door;

    public NextRoomStruct(TeleportableRoom _room, int _door)
    {
        room = _room;
        door = _door;
    }
}

/*
 * Drives a sequence of teleporting rooms. roomsPaterns lists the steps, each giving a room index,
 * the door leading there and the arrival door. SetCalendar advances or resets a step counter as
 * rooms are reached and passes the counter plus one to every room. GetNextRoom picks a door's
 * destination from the current step. MoveAnsDésactive toggles and raises scene objects, and a
 * static list gathers doors to destroy together.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeleportRoomManager : MonoBehaviour
{
    [Header("Room List")]
    [SerializeField] private TeleportableRoom[] roomList;

    [Header("Rooms Paterns")]
    [SerializeField] private RoomsPatern[] roomsPaterns;

    [SerializeField] private int firstRoom;

    [Header("Desactiving when calendar is entered")]
    [SerializeField] private GameObject[] elementsToDesactive;

    [Header("upward when calendar is entered")]
    [SerializeField] private GameObject[] elementsToUpward;

    [Header("Activate when calendar is entered")]
    [SerializeField] private GameObject[] elementsToActive;

    private int currentCalendarNumber;
    private EnigmaSaveLink saveLink;
    /// <summary>
    /// Static, so it is shared by every instance and outlives scene loads until DeleteDoorList
    /// clears it.
    /// </summary>
    private static List<DoorTeleport> doorToDespawn = new List<DoorTeleport>();

    void Start()
    {
        saveLink = GetComponent<EnigmaSaveLink>();
    }

    public void MoveAnsDésactive()
    {
        for (int i = 0; i < elementsToDesactive.Length; i++)
        {
            elementsToDesactive[i].SetActive(false);
        }

        for (int i = 0; i < elementsToActive.Length; i++)
        {
            elementsToActive[i].SetActive(true);
        }

        for (int i = 0; i < elementsToUpward.Length; i++)
        {
            // Raises each object 30 world units per call, so calling it twice lifts them by 60.
            elementsToUpward[i].transform.position = new Vector3(elementsToUpward[i].transform.position.x, elementsToUpward[i].transform.position.y + 30, elementsToUpward[i].transform.position.z);
        }
    }

    /// <summary>
    /// Arriving in the room the current step expects moves the pattern on one step. Any other room
    /// resets it to step 0, until every step has been passed. A room missing from roomList counts
    /// as index 0.
    /// </summary>
    public void SetCalendar(TeleportableRoom _current)
    {
        int _currentIndex = 0;

        for (int i = 0; i < roomList.Length; i++)
        {
            if (roomList[i] == _current)
            {
                _currentIndex = i;
                break;
            }
        }

        // Once every step has been passed, the count stays, so every door leads to the last step's
        // destination, as GetNextRoom expects.
        if (currentCalendarNumber < roomsPaterns.Length)
        {
            // Example: with steps whose nextRoom values are 4 then 1, reaching room 4 from count 0
            // gives 1, and then room 1 gives 2. That equals the number of steps, so the count
            // stays at 2.
            if (roomsPaterns[currentCalendarNumber].nextRoom == _currentIndex)
                currentCalendarNumber++;
            else
                currentCalendarNumber = 0;
        }

        for (int i = 0; i < roomList.Length; i++)
        {
            // Rooms receive the count plus one, so they see 1 before any step is passed.
            roomList[i].SetCalendarValue(currentCalendarNumber + 1);
        }
    }

    /// <summary>
    /// Past the last step, every door leads to the last step's room. Otherwise the step's correct
    /// door leads to its room and arrival door, and any other door leads to roomList[2] by door 0,
    /// or to roomList[3] by door 1 when already in room 2. This needs at least four rooms and one
    /// step.
    /// </summary>
    public NextRoomStruct GetNextRoom(TeleportableRoom _current, int _door)
    {
        int _currentIndex = 0;
        for (int i = 0; i < roomList.Length; i++)
        {
            if (roomList[i] == _current)
            {
                _currentIndex = i;
                break;
            }
        }

        if (currentCalendarNumber >= roomsPaterns.Length)
        {
            return new NextRoomStruct
            (
                roomList[roomsPaterns[currentCalendarNumber - 1].nextRoom],
                roomsPaterns[currentCalendarNumber - 1].nextIncomingDoor
            );
        }

        if (roomsPaterns[currentCalendarNumber].goodDoorForNextRoom == _door)
        {
            return new NextRoomStruct
            (
                roomList[roomsPaterns[currentCalendarNumber].nextRoom],
                roomsPaterns[currentCalendarNumber].nextIncomingDoor
            );
        }
        else
        {
            // A room missing from roomList counts as index 0 here, so a wrong door from it leads
            // to roomList[2].
            if (_currentIndex == 2)
                return new NextRoomStruct(roomList[3], 1);
            else
                return new NextRoomStruct(roomList[2], 0);
        }
    }

    /// <summary>
    /// Picks uniformly among the rooms other than _except, since the int form of Random.Range
    /// excludes its maximum. At least one other room is needed.
    /// </summary>
    public TeleportableRoom GetRandomRoom(TeleportableRoom _except)
    {
        List<TeleportableRoom> _list = new List<TeleportableRoom>();
        for (int i = 0; i < roomList.Length; i++)
        {
            if (roomList[i] != _except)
                _list.Add(roomList[i]);
        }

        return _list[Random.Range(0, _list.Count)];
    }

    public static void AddDoorToDespawn(DoorTeleport _door)
    {
        doorToDespawn.Add(_door);
    }

    public static void DeleteDoorList()
    {   
        // Unity's == null is true for destroyed objects, so doors already gone are skipped before
        // the list is cleared.
        for (int i = 0; i < doorToDespawn.Count; i++)
        {
            if (doorToDespawn[i] != null)
            {
                Destroy(doorToDespawn[i].gameObject);
            }
        }
        doorToDespawn.Clear();
    }
}

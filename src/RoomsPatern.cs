/// <summary>
/// One step of TeleportRoomManager's pattern: the door that leads on, the room (index in roomList)
/// it leads to and the door of that room the player comes in by.
/// </summary>
[System.Serializable]
public class RoomsPatern
{
    public int nextRoom;
    public int nextIncomingDoor;
    public int goodDoorForNextRoom;
}

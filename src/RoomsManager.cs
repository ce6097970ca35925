/*
 * Sets which rooms start visible and respawns the player in the main room.
 */
using UnityEngine;

public class RoomsManager : MonoBehaviour
{
    [SerializeField]
    private Room mainRoom;

    [SerializeField]
    private Transform spawnPoint;

    [SerializeField]
    private Room[] allOtherRooms;

    private void Start()
    {
        for(int iOtherRoom = 0; iOtherRoom < allOtherRooms.Length; iOtherRoom++)
        {
            allOtherRooms[iOtherRoom].ActiveRoom(false);
        }

        // Runs after the loop, so a main room also listed in allOtherRooms still ends up active.
        mainRoom?.ActiveRoom(true);
    }


    public void SetMainRoom(Room _mainRoom)
    {
        // Only changes the reference; the room is activated at the next SpawnInMainRoom.
        mainRoom = _mainRoom;
    }

    public void SpawnInMainRoom(Transform _player)
    {
        _player.position = spawnPoint.position;
        _player.rotation = spawnPoint.rotation;

        mainRoom?.ActiveRoom(true);
    }
}

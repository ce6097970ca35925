using UnityEngine;
using Xunit;

public class RoomsTests : HauntScene
{
    // The main hall, a back room, and the door between them wired to its animation.
    static (Room hall, Room back, DoorTrigger door, Collider player) Rooms(float playerZ)
    {
        var pc = Player(new Vector3(0, 0, playerZ)).gameObject.AddComponent<SphereCollider>();
        Room hall = Make<Room>("Hall"), back = Make<Room>("Back");
        Make<RoomsManager>("Rooms", m => Set(m, ("mainRoom", hall), ("allOtherRooms", new[] { hall, back })));
        var anim = Make<Simple2PointsAnimation>("Door", a => Set(a, "animationTime", 0.1f));
        var door = Make<DoorTrigger>("DoorTrigger", d => Set(d, ("roomBehind", back), ("roomBack", hall), ("doorAnimation", anim)));
        On(door, "onOpenEvent", anim.GoToOneState);
        On(anim, "onEndMovingToZero", door.OnDoorClosed);
        Frames(1);
        return (hall, back, door, pc);
    }

    // The door shows the room beyond; walking through, the closing door hides the hall; rooms track the player.
    [Fact]
    public void DoorShowsTheRoomBeyondAndHidesTheOneLeft()
    {
        var (hall, back, door, pc) = Rooms(1);
        Assert.Equal((true, false), (Shown(hall), Shown(back)));
        hall.SendMessage("OnTriggerEnter", pc);
        door.SendMessage("OnTriggerEnter", pc);
        Frames(1);
        door.TryToOpenDoor();
        Assert.True(Shown(back));
        back.SendMessage("OnTriggerEnter", pc);
        pc.transform.position = new Vector3(0, 0, -1);
        hall.SendMessage("OnTriggerExit", pc);
        var motor = pc.GetComponent<PlayerMotor>();
        Assert.Equal((null, back), (motor.currentRoomA, motor.currentRoomB));
        Frames(1);
        door.SendMessage("OnTriggerExit", pc);
        Frames(10);
        Assert.Equal((false, true), (Shown(hall), Shown(back)));
        Assert.Null(Host.lastException);
    }

    // A door opens only for a player at it, to the side away from the player, and not when locked.
    [Fact]
    public void DoorOpensAwayFromThePlayerOnlyWhenReachedAndUnlocked()
    {
        var (hall, back, door, pc) = Rooms(-1);
        door.TryToOpenDoor();
        Assert.False(Shown(back));
        hall.ActiveRoom(false);
        door.SendMessage("OnTriggerEnter", pc);
        Frames(1);
        int refused = 0;
        On(door, "onCantOpenEvent", () => refused++);
        door.UnlockDoor(false);
        door.TryToOpenDoor();
        Assert.Equal((1, false), (refused, Shown(hall)));
        door.UnlockDoor(true);
        door.TryToOpenDoor();
        Assert.Equal((true, false), (Shown(hall), Shown(back)));
    }

    // A portal moves the player to its twin at the same offset, once; the portal camera mirrors the player's.
    [Fact]
    public void PortalCarriesThePlayerOnce()
    {
        var player = Player(new Vector3(1, 0, 0));
        var pc = player.gameObject.AddComponent<SphereCollider>();
        var view = Make<PortalCamera>("PortalCamera");
        Portal a = Make<Portal>("A", p => Set(p, "portalCamera", view)), b = Make<Portal>("B", p => Set(p, "portalCamera", view));
        Set(a, "otherPortal", b); Set(b, "otherPortal", a);
        b.transform.position = new Vector3(10, 0, 5);
        b.transform.rotation = Quaternion.Euler(0, 90, 0);
        view.currentPortal = a.transform; view.targetPortal = b.transform;
        Frames(1);
        a.SendMessage("OnTriggerEnter", Make<SphereCollider>("Ball")); // not the player
        Assert.Equal(new Vector3(1, 0, 0), player.transform.position);
        a.SendMessage("OnTriggerEnter", pc);
        b.SendMessage("OnTriggerEnter", pc);
        Assert.Equal(new Vector3(11, 0, 5), player.transform.position);
        Frames(1);
        Assert.Equal(new Vector3(1, 0, 0), view.transform.position);
        Assert.Equal(-1f, view.transform.forward.x, 3); // the player's view turned as A is turned from B: -90
        b.SendMessage("OnTriggerExit", pc);
        b.SendMessage("OnTriggerEnter", pc);
        Assert.Equal(new Vector3(1, 0, 0), player.transform.position);
    }

    // TeleportHere and MaindoorTeleporter put things where the scene says.
    [Fact]
    public void TeleportersPlaceThePlayer()
    {
        var player = Player(Vector3.zero).transform;
        var here = Make<TeleportHere>("Here", t => Set(t, "elementToTeleport", player));
        here.transform.position = new Vector3(3, 0, 0);
        here.transform.rotation = Quaternion.Euler(0, 90, 0);
        here.TeleportElement();
        Assert.Equal((new Vector3(3, 0, 0), 90f), (player.position, Mathf.Round(player.eulerAngles.y)));

        var hall = new GameObject("Hall").transform;
        hall.position = new Vector3(0, 5, 0);
        var door = Make<MaindoorTeleporter>("MainDoor", m => Set(m, ("parentHall", hall), ("positionInHall", Vector3.right), ("rotationInHall", new Vector3(0, 180, 0))));
        door.TeleporteToHall();
        Assert.Equal((hall, new Vector3(1, 5, 0), 180f), (door.transform.parent, door.transform.position, Mathf.Round(door.transform.eulerAngles.y)));
    }
}

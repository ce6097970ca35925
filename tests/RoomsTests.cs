using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class RoomsTests : HauntScene
{
    // The hall is shown, a door between the hall and the back room, its animation wired as a scene does.
    static (Room hall, Room back, DoorTrigger door, Collider player) Rooms(Vector3 playerAt)
    {
        var pc = Player(playerAt).gameObject.AddComponent<SphereCollider>();
        Room hall = Make<Room>("Hall"), back = Make<Room>("Back");
        Make<RoomsManager>("Rooms", m => { Set(m, "mainRoom", hall); Set(m, "allOtherRooms", new[] { hall, back }); });
        var anim = Make<Simple2PointsAnimation>("Door", a => Set(a, "animationTime", 0.1f));
        var door = Make<DoorTrigger>("DoorTrigger", d => { Set(d, "roomBehind", back); Set(d, "roomBack", hall); Set(d, "doorAnimation", anim); });
        Get<UnityEvent>(door, "onOpenEvent").AddListener(anim.GoToOneState);
        Get<UnityEvent>(anim, "onEndMovingToZero").AddListener(door.OnDoorClosed);
        Frames(1);
        return (hall, back, door, pc);
    }

    // Job 35: the hall shows; opening the door shows the back room, the player walks through and
    // the closing door hides the hall; the rooms tell the player where it stands.
    [Fact]
    public void DoorShowsTheRoomBeyondAndHidesTheOneLeft()
    {
        var (hall, back, door, pc) = Rooms(new Vector3(0, 0, 1));
        Assert.True(hall.gameObject.activeSelf);
        Assert.False(back.gameObject.activeSelf);
        hall.SendMessage("OnTriggerEnter", pc);
        door.SendMessage("OnTriggerEnter", pc);
        Frames(1);
        door.TryToOpenDoor();
        Assert.True(back.gameObject.activeSelf);

        var motor = pc.GetComponent<PlayerMotor>();
        back.SendMessage("OnTriggerEnter", pc);
        pc.transform.position = new Vector3(0, 0, -1);
        hall.SendMessage("OnTriggerExit", pc);
        Assert.Null(motor.currentRoomA);
        Assert.Same(back, motor.currentRoomB);
        Frames(1);
        door.SendMessage("OnTriggerExit", pc);
        Frames(10);
        Assert.False(hall.gameObject.activeSelf);
        Assert.True(back.gameObject.activeSelf);
        Assert.Null(Host.lastException);
    }

    // Job 35: a door opens only for a player at it, towards the side away from the player, and not when locked.
    [Fact]
    public void DoorOpensAwayFromThePlayerOnlyWhenReachedAndUnlocked()
    {
        var (hall, back, door, pc) = Rooms(new Vector3(0, 0, -1));
        door.TryToOpenDoor();
        Assert.False(back.gameObject.activeSelf);
        hall.ActiveRoom(false);
        door.SendMessage("OnTriggerEnter", pc);
        Frames(1);
        int refused = 0;
        Get<UnityEvent>(door, "onCantOpenEvent").AddListener(() => refused++);
        door.UnlockDoor(false);
        door.TryToOpenDoor();
        Assert.Equal(1, refused);
        Assert.False(hall.gameObject.activeSelf);
        door.UnlockDoor(true);
        door.TryToOpenDoor();
        Assert.True(hall.gameObject.activeSelf);
        Assert.False(back.gameObject.activeSelf);
    }

    // Job 35: a portal moves the player to the other one at the same offset, without bouncing back,
    // and the portal camera then mirrors the player's camera.
    [Fact]
    public void PortalCarriesThePlayerOnce()
    {
        var player = Player(new Vector3(1, 0, 0));
        var pc = player.gameObject.AddComponent<SphereCollider>();
        var view = Make<PortalCamera>("PortalCamera");
        Portal a = Make<Portal>("A", p => Set(p, "portalCamera", view)), b = Make<Portal>("B", p => Set(p, "portalCamera", view));
        Set(a, "otherPortal", b); Set(b, "otherPortal", a);
        b.transform.position = new Vector3(10, 0, 5);
        view.currentPortal = a.transform; view.targetPortal = b.transform;
        Frames(1);
        a.SendMessage("OnTriggerEnter", pc);
        Assert.Equal(new Vector3(11, 0, 5), player.transform.position);
        b.SendMessage("OnTriggerEnter", pc);
        Assert.Equal(new Vector3(11, 0, 5), player.transform.position);
        Frames(1);
        Assert.Equal(new Vector3(1, 0, 0), view.transform.position);
        b.SendMessage("OnTriggerExit", pc);
        b.SendMessage("OnTriggerEnter", pc);
        Assert.Equal(new Vector3(1, 0, 0), player.transform.position);
    }

    // Job 35: TeleportHere, MaindoorTeleporter and RoomsManager's spawn move things where their scene says.
    [Fact]
    public void TeleportersPlaceThePlayer()
    {
        var player = Player(Vector3.zero).transform;
        var here = Make<TeleportHere>("Here", t => Set(t, "elementToTeleport", player));
        here.transform.position = new Vector3(3, 0, 0);
        here.transform.rotation = Quaternion.Euler(0, 90, 0);
        here.TeleportElement();
        Assert.Equal(new Vector3(3, 0, 0), player.position);
        Assert.Equal(90f, player.eulerAngles.y, 2);
        var box = new GameObject("Box").transform;
        here.TeleportElement(box);
        Assert.Equal(new Vector3(3, 0, 0), box.position);

        var hall = new GameObject("Hall").transform;
        hall.position = new Vector3(0, 5, 0);
        var door = Make<MaindoorTeleporter>("MainDoor", m => { Set(m, "parentHall", hall); Set(m, "positionInHall", Vector3.right); Set(m, "rotationInHall", new Vector3(0, 180, 0)); });
        door.TeleporteToHall();
        Assert.Same(hall, door.transform.parent);
        Assert.Equal(new Vector3(1, 5, 0), door.transform.position);
        Assert.Equal(180f, door.transform.eulerAngles.y, 2);

        var main = Make<Room>("Main");
        main.ActiveRoom(false);
        var rooms = Make<RoomsManager>("Rooms", m => { Set(m, "mainRoom", main); Set(m, "spawnPoint", hall); });
        rooms.SpawnInMainRoom(player);
        Assert.Equal(hall.position, player.position);
        Assert.True(main.gameObject.activeSelf);
    }
}

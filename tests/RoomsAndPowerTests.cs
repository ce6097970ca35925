/*
 * Tests two systems in a play-mode harness: rooms chained by teleporting doors, and the
 * electricity a fuse switches on. Rooms builds four rooms, a door prefab and a two-step pattern,
 * and returns a first door; Door finds spawned doors by room and point, and Open puts the player
 * at a door before trying it. Powered builds a fusebox whose fuse slot starts the electricity,
 * plus one of each power listener. The fields mgr, rooms, player, fuse and log are set only by
 * these builders.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class RoomsAndPowerTests : PlayTest
{
    static T Add<T>(Component c) where T : Component => c.gameObject.AddComponent<T>();
    static GameObject Go(string n) => new GameObject(n);

    // Endless rooms: four rooms of three door points and a hidden calendar, the door prefab, the pattern 1 (door 0) then 3 (door 2).
    TeleportRoomManager mgr; TeleportableRoom[] rooms = new TeleportableRoom[4]; Collider player;
    DoorTeleport Rooms()
    {
        var door = Make<DoorTeleport>("Door", d => { Set(d, "doorAnimation", Add<Simple2PointsAnimation>(d)); Add<SphereCollider>(d); Set(d, "linkToRoom", true); });
        Host.MakePrefab(door.gameObject);
        // Step 0 leads to room 1. Step 1 leads to room 3, entered by door 1, and only door 2
        // counts as the right one.
        mgr = Make<TeleportRoomManager>("Manager", m => Set(m, "roomsPaterns", new[] { new RoomsPatern { nextRoom = 1 }, new RoomsPatern { nextRoom = 3, nextIncomingDoor = 1, goodDoorForNextRoom = 2 } }));
        for (int i = 0; i < 4; i++)
            rooms[i] = Make<TeleportableRoom>("Room" + i, r =>
            {
                var pts = new Transform[3];
                // Door points sit at x = -3, 0 and 3, turned 0, 90 and 180 degrees.
                for (int j = 0; j < 3; j++) { pts[j] = Go("Point" + j).transform; pts[j].SetParent(r.transform); pts[j].localPosition = new Vector3(j * 3 - 3, 0, 2); pts[j].localRotation = Quaternion.Euler(0, 90 * j, 0); }
                Set(r, "doorPoints", pts); Set(r, "door", door); Set(r, "manager", mgr);
                // The calendar starts hidden, so Day searches inactive children too.
                Make<Calendar>("Calendar", c => Set(c, "text", Add<TextMeshProUGUI>(c)), r.transform).gameObject.SetActive(false);
            });
        Set(mgr, "roomList", rooms);
        player = Go("Player").AddComponent<SphereCollider>();
        Frames(1);
        return Make<DoorTeleport>("FirstDoor", d => { Set(d, "doorAnimation", Add<Simple2PointsAnimation>(d)); Add<SphereCollider>(d); Set(d, "currentRoom", rooms[0]); Set(d, "teleportableRoom", rooms[1]); Set(d, "doorNumber", 1); });
    }
    /// <summary>
    /// First throws if no door matches, so a missing door fails the test there.
    /// </summary>
    DoorTeleport Door(int room, int point) => Object.FindObjectsOfType<DoorTeleport>().First(d => Get<TeleportableRoom>(d, "currentRoom") == rooms[room] && Get<int>(d, "currentDoorNumber") == point);
    /// <summary>
    /// The trigger registers the player at the door; without it TryToOpenDoor does not open.
    /// </summary>
    void Open(DoorTeleport d) { d.SendMessage("OnTriggerEnter", player); d.TryToOpenDoor(); }
    string Day(int room) => rooms[room].GetComponentInChildren<TextMeshProUGUI>(true).text;

    // A door places the next room against it; the calendar counts pattern steps; wrong doors fall back; old doors lock and go.
    [Fact]
    public void DoorsChainRoomsByThePatternAndOldDoorsGo()
    {
        var first = Rooms();
        Open(first);
        Assert.True(Vector3.Distance(first.transform.position, rooms[1].doorPoints[1].position) < 1e-3f);
        // Room 1 has been turned so its point 1 faces back against room 0's point 0.
        Assert.Equal(-1f, Vector3.Dot(rooms[1].doorPoints[1].forward, rooms[0].doorPoints[0].forward), 3);
        Assert.Equal("2", Day(3));
        Assert.Same(rooms[3], Get<TeleportableRoom>(Door(1, 2), "teleportableRoom"));
        Open(Door(1, 0));                    // the wrong door: fallback room 2
        Assert.Equal("1", Day(0));
        // Room 1's door 2 is kept; after opening it has no teleport room, and later it is
        // destroyed.
        var locked = Door(1, 2);
        Open(locked);
        Assert.False(Get<bool>(locked, "haveTeleportRoom"));
        Open(Door(2, 1));                    // from room 2 the fallback is room 3, entered by door 1
        Assert.False(rooms[1].gameObject.activeSelf);
        Open(Door(3, 0));
        Frames(1);
        // Unity's == reports a destroyed object as null.
        Assert.True(locked == null);
        Assert.Null(Host.lastException);
    }

    // Once every step of the pattern is passed, any door leads to the last step's room, which still gets its doors.
    [Fact]
    public void PassedPatternLeadsEveryDoorToItsEnd()
    {
        Open(Rooms());
        Open(Door(1, 2));
        Assert.Equal("3", Day(2));
        // Once the pattern is passed, any door leads to room 3 by door 1.
        NextRoomStruct next = mgr.GetNextRoom(rooms[0], 1);
        Assert.Same(rooms[3], next.room);
        Assert.Equal(1, next.door);
        Open(Door(3, 0));
        Assert.Equal(4, Object.FindObjectsOfType<DoorTeleport>().Count(d => Get<TeleportableRoom>(d, "currentRoom") == rooms[3]));
        Assert.Equal("3", Day(2));
        Assert.Null(Host.lastException);
    }

    // Electricity: the fusebox and its fuse slot, linkers, a lamp, the mastermind, the TV, a wood piece and the plank.
    List<string> log = new List<string>();
    Location fuse;
    void Powered()
    {
        GameObject fake = Go("Fake"), on = Go("On"), off = Go("Off"), fakes = Go("FakePieces");
        // Fake and On start hidden and Off shown; power must swap all three.
        fake.SetActive(false); on.SetActive(false); fakes.SetActive(false);
        fuse = Make<Location>("FuseSlot", l => Set(l, "linkedId", "fuse"));
        var box = Make<FuseboxElectricityBridge>("Fusebox", b => { Set(b, "fake", fake); Set(b, "lampOn", on); Set(b, "lampOff", off); Set(b, "locations", new[] { fuse }); });
        Get<UnityEvent>(fuse, "onPlacedEvent").AddListener(box.StartElectricity);
        foreach (string n in new[] { "Linker", "NoSave", "Solved" })
            Make<ElectricityLinker>(n, e => { if (n != "NoSave") Add<EnigmaSaveLink>(e); Set(e, "noSave", n == "NoSave"); Get<UnityEvent>(e, "onElectricityBack").AddListener(() => log.Add(n)); });
        // The finished Solved linker does not react, so the log holds only Linker and NoSave.
        Find<EnigmaSaveLink>("Solved").SetOnFinish(true);
        Make<LightOnOff>("Lamp", l => { Set(l, "on", Go("LampOn")); Set(l, "off", Go("LampOff")); });
        var button = Make<MeshRenderer>("Button", r => r.material = new Material((Shader)null));
        Make<Mastermind>("Mastermind", m => { Add<AudioRandomiser>(m); Set(m, "rolls", new[] { Make<Roll>("Roll") }); Set(m, "BtnRenderers", new Renderer[] { button }); });
        var deck = Make<Location>("Deck");
        var magneto = Make<Magnetoscope>("Magneto", m => Set(m, "loc", deck));
        Make<TVScreen>("TV", t => { Add<MeshRenderer>(t).material = new Material((Shader)null); Add<UnityEngine.Video.VideoPlayer>(t); Add<AudioSource>(t); Set(t, "magnetoscope", magneto); Set(t, "TVlight", Add<Light>(t)); });
        Make<WoodPiece>("Piece");
        Make<WoodPiecesPlank>("Plank", p => { Set(p, "fakeWoodPieces", fakes); Set(p, "opened", Make<Simple2PointsAnimation>("Lid")); });
    }
    static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>(true).FirstOrDefault(c => c.name == name);
    static bool Shown(string name) => Find<Transform>(name).gameObject.activeSelf;

    // The fuse turns the power on and every listener reacts, whether the power came before or after its Start.
    [Theory, InlineData(false), InlineData(true)]
    public void EveryListenerReactsToThePower(bool beforeStart)
    {
        Powered();
        // With beforeStart false, one frame lets every listener start unpowered, and the test
        // checks that they are off. With it true, the fuse arrives before any Start.
        if (!beforeStart)
        {
            Frames(1);
            Assert.False(Find<Roll>("Roll").enabled);
            Assert.False(Find<Light>("TV").enabled);
            Assert.False(Find<Location>("Deck").isInterractable);
        }
        // The fuse's id matches the slot's linkedId, so the drop succeeds and raises the placed
        // event that starts the power.
        fuse.DropPlaceableOnLocation(Make<Placeable>("Fuse", p => Set(p, "id", "fuse")));
        Frames(6);
        Assert.True(Shown("Fake") && Shown("On") && !Shown("Off"));
        Assert.False(fuse.isInterractable);
        Assert.Equal(new[] { "Linker", "NoSave" }, log);
        // The lamp was never switched on, so power leaves it off.
        Assert.True(!Shown("LampOn") && Shown("LampOff"));
        Assert.True(Find<Roll>("Roll").enabled);
        Assert.Equal(Color.white, Find<Renderer>("Button").material.GetColor("_EmissionColor"));
        Assert.True(Find<Light>("TV").enabled);
        Assert.True(Find<Location>("Deck").isInterractable);
        // The power removes the real wood piece and shows the plank's fake pieces instead.
        Assert.Null(Find<WoodPiece>("Piece"));
        Assert.True(Shown("FakePieces"));
        Assert.Null(Host.lastException);
    }

    // A lamp switched on in the dark shows only once the power is back, and switches off again.
    [Fact]
    public void LampWaitsForThePower()
    {
        var lamp = Make<LightOnOff>("Lamp", l => { Set(l, "on", Go("LampOn")); Set(l, "off", Go("LampOff")); });
        Frames(1);
        // Switching on in the dark only records the state; the on object appears when
        // ActiveElectricity runs.
        lamp.SwitchToOn();
        GameObject on = Get<GameObject>(lamp, "on");
        Assert.False(on.activeSelf);
        SaveManager.getInstance.ActiveElectricity();
        Assert.True(on.activeSelf);
        lamp.SwitchLightState();
        Assert.True(!on.activeSelf && Get<GameObject>(lamp, "off").activeSelf);
    }
}

/*
 * Drives the clock, the tape deck with its TV, and the gramophone through scene objects: items are
 * dropped on Location slots whose UnityEvents are wired by hand to the component methods, and the
 * tests read back saved party data, achievements, material values and audio. The rang field counts
 * raises of the clock's twelve-keys event and the TV's onK7CEntered event. Clock builds the clock
 * fixture into fields, so a test can build it again after Restart and check what was loaded. Gramo
 * hands back the gramophone with its lever and disk slot through out parameters.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Video;
using Xunit;

public class ClockAndTapesTests : PlayTest
{
    /// <summary>
    /// Adds a listener to the UnityEvent held in the component's named field, read through Get.
    /// </summary>
    static void On(Component c, string ev, UnityAction a) => Get<UnityEvent>(c, ev).AddListener(a);
    static T Add<T>(Component c) where T : Component => c.gameObject.AddComponent<T>();
    /// <summary>
    /// Sets the Placeable's id to the given string before any extra setup; each test uses the same
    /// string as its slot's linkedId ("key", "k7", "disk").
    /// </summary>
    static Placeable Item(string id, System.Action<Placeable> more = null) => Make<Placeable>(id, p => { Set(p, "id", id); more?.Invoke(p); });
    int rang;

    // The main clock: twelve key slots each calling SetKey, their flaps, SaveManager and Party under it.
    MainClock clock; Location[] slots = new Location[12]; Simple2PointsAnimation[] flaps = new Simple2PointsAnimation[12]; GameObject doorText;
    /// <summary>
    /// Twelve slots all linked to "key" and twelve flaps whose state one turns them 90 degrees on
    /// Y; the clock takes both arrays, the door text and the twelve-keys listener.
    /// </summary>
    void Clock()
    {
        Make<SuccessManager>("Success");
        for (int k = 0; k < 12; k++)
        {
            slots[k] = Make<Location>("Key" + k, l => Set(l, "linkedId", "key"));
            flaps[k] = Make<Simple2PointsAnimation>("Flap" + k, f => { f.moveRotations = true; f.stateOneRotation = new Vector3(0, 90, 0); });
        }
        doorText = new GameObject("DoorText");
        clock = Make<MainClock>("MainClock", c => { Set(c, "locations", slots); Set(c, "clapet", flaps); Set(c, "doorTextTrigger", doorText); On(c, "on12KeysEvent", () => rang++); });
        // Copying k into i gives each closure its own index; capturing k itself would leave every
        // slot calling SetKey(12) once the loop ends.
        for (int k = 0; k < 12; k++) { int i = k; On(slots[k], "onPlacedEvent", () => clock.SetKey(i)); }
        // SaveManager and Party sit under the clock; the single item state, Item_Key0, is the
        // entry read back as itemsStates[0].
        Make<SaveManager>("SaveManager", s => s.itemStates = new[] { new PlaceableItemStateStruct { name = "Item_Key0" } }, clock.transform);
        Make<Party>("Party", null, clock.transform);
        Frames(2);
    }

    // A placed key saves the party and locks the slots for 3 s; the twelfth unlocks the achievements and rings.
    [Fact]
    public void KeysSaveTheGameAndTwelveUnlockTheAchievements()
    {
        Clock();
        // The first drop saves at once: key 0 is set, the first item state holds 2, and all twelve
        // slots are locked.
        Assert.True(slots[0].DropPlaceableOnLocation(Item("key")));
        PartyData data = PartyData.LoadDatas();
        Assert.True(data.mainClockStruct.keys[0]);
        Assert.Equal(2, data.itemsStates[0]);
        Assert.All(slots, s => Assert.False(s.isInterractable));
        // 31 frames of 0.1 s pass the 3 s lock; the filled slot stays locked and the other eleven
        // open.
        Frames(31, 0.1f);
        Assert.False(slots[0].isInterractable);
        Assert.All(slots.Skip(1), s => Assert.True(s.isInterractable));
        // Drops 1 to 11 follow with no wait; the clock raises its twelve-keys event once and
        // unlocks three achievements, while the saved data holds 11 set keys.
        for (int k = 1; k < 12; k++) slots[k].DropPlaceableOnLocation(Item("key"));
        Assert.Equal(1, rang);
        Assert.Equal(new[] { "ACH_NEVERDIED", "ACH_NEVERHELP", "ACH_TIMEWIN" }, SteamUserStats.unlockedAchievements.OrderBy(a => a));
        Assert.Equal(11, PartyData.LoadDatas().mainClockStruct.keys.Count(k => k));
        Assert.Null(Host.lastException);
    }

    // The saved keys come back with their flaps open and slots locked; a bad key or key count changes nothing.
    [Fact]
    public void SavedKeysOpenTheirFlapsOnLoad()
    {
        Clock();
        slots[3].DropPlaceableOnLocation(Item("key"));
        // A fresh clock loads key 3: after 25 frames of 0.05 s its flap is at 90 degrees, flap 4
        // rests at zero, slot 3 is locked, slot 4 open, and the door text hidden.
        Restart();
        Clock();
        Frames(25, 0.05f);
        Assert.Equal(90f, flaps[3].transform.localEulerAngles.y, 2);
        Assert.True(flaps[4].isOnZeroPosition);
        Assert.False(slots[3].isInterractable);
        Assert.True(slots[4].isInterractable);
        Assert.False(doorText.activeSelf);
        // Index 12 is outside the twelve keys and leaves the count at one; a save struct of 11
        // keys instead of 12 disables the clock.
        clock.SetKey(12);
        Assert.Equal(1, clock.keys.Count(k => k));
        clock.SetSaveData(new MainClock_SaveStruct(new bool[11]));
        Assert.False(clock.enabled);
    }

    // A tape placed in the powered deck shows on the TV; channels and offset B pick the sound, 0 the tape's own.
    [Fact]
    public void TapeChannelsAndOffsetPickTheTVSound()
    {
        var deck = Make<Location>("Deck", l => Set(l, "linkedId", "k7"));
        var magneto = Make<Magnetoscope>("Magneto", m => Set(m, "loc", deck));
        // Placing on the deck calls TakeK7, removing calls ExpulseK7.
        On(deck, "onPlacedEvent", magneto.TakeK7); On(deck, "onRemovedEvent", magneto.ExpulseK7);
        var tv = Make<TVScreen>("TV", t =>
        {
            Add<MeshRenderer>(t).sharedMaterial = new Material((Shader)null); Add<VideoPlayer>(t); Add<AudioSource>(t).loop = true;
            Set(t, "magnetoscope", magneto); Set(t, "TVlight", Add<Light>(t)); On(t, "onK7CEntered", () => rang++);
            // Each clip is named after its field, so src.clip.name shows which one plays.
            foreach (string n in new[] { "noiseClip", "noiseOffset_1", "noiseOffset_4", "noiseOffset_5", "K7PentacleClip" }) Set(t, n, new AudioClip { name = n });
        });
        Frames(1);
        // The deck stays locked until ActiveElectricity powers it.
        Assert.False(deck.isInterractable);
        SaveManager.getInstance.ActiveElectricity();
        Assert.True(deck.isInterractable);

        Texture[] a = { new Texture(), new Texture() }, b = { new Texture(), new Texture() };
        var song = new AudioClip { name = "song" };
        // The tape's only sound is the song, matched to texture A index 1 and texture B index 1.
        var tape = Item("k7", p => { var k = Add<K7>(p); Set(k, "textures_A", a); Set(k, "textures_B", b); Set(k, "k7Sounds", new[] { new K7Sound { clip = song, texture_A_Value = 1, texture_B_Value = 1 } }); });
        deck.DropPlaceableOnLocation(tape);
        Material mat = tv.GetComponent<Renderer>().material;
        AudioSource src = tv.GetComponent<AudioSource>();
        // On insert, channel B shows b[0] and the offset-5 noise plays.
        Assert.Same(b[0], mat.GetTexture("_TextureB"));
        Assert.Equal("noiseOffset_5", src.clip.name);
        // Three NextChannel_A over two textures go 1, 0, 1, landing on a[1]; one NextChannel_B
        // moves B to b[1].
        for (int i = 0; i < 3; i++) tv.NextChannel_A();
        tv.NextChannel_B();
        Assert.Same(a[1], mat.GetTexture("_TextureA"));
        // NextOffset_B counts the offset down from 5: one call gives 4, four more reach 0, where
        // _OffsetB is 0 and, with both channels on index 1, the song plays; PreviousOffset_B goes
        // back to 1.
        tv.NextOffset_B();
        Assert.Equal("noiseOffset_4", src.clip.name);
        for (int i = 0; i < 4; i++) tv.NextOffset_B();
        Assert.Equal(0f, mat.GetFloat("_OffsetB"));
        Assert.Same(song, src.clip);
        tv.PreviousOffset_B();
        Assert.Equal("noiseOffset_1", src.clip.name);

        // Ejecting clears texture A and returns to noiseClip; with no tape, NextOffset_B still
        // sets _OffsetB, here to 0.9.
        deck.ReleasePlaceableOnLocation();
        Assert.Null(mat.GetTexture("_TextureA"));
        Assert.Equal("noiseClip", src.clip.name);
        tv.NextOffset_B();
        Assert.Equal(0.9f, mat.GetFloat("_OffsetB"), 3);

        // A tape carrying VideoK7 enables the video player, plays the pentacle clip and raises
        // onK7CEntered once.
        deck.DropPlaceableOnLocation(Item("k7", p => Add<VideoK7>(p)));
        Assert.True(tv.GetComponent<VideoPlayer>().enabled);
        Assert.Equal("K7PentacleClip", src.clip.name);
        Assert.Equal(1, rang);
        deck.ReleasePlaceableOnLocation(); // ejected, the noise loops again
        Assert.True(src.loop && src.clip.name == "noiseClip");
    }

    // Gramophone with its lever, disk slot and a one-second turn.
    Gramophone Gramo(out Interractable lever, out Location slot)
    {
        // lever and slot are copied into l and s because C# lambdas cannot use out parameters.
        var l = lever = Make<Interractable>("Lever");
        var s = slot = Make<Location>("DiskSlot", x => Set(x, "linkedId", "disk"));
        var g = Make<Gramophone>("Gramophone", x =>
        {
            // The turn lasts 1 s, driven by linear curves for the lever and the disk.
            Add<AudioSource>(x); Set(x, "lever", l); Set(x, "locDisk", s); Set(x, "timer", 1f); Set(x, "clipFromDisk", new AudioClip());
            Set(x, "curve", AnimationCurve.Linear(0, 0, 1, 1)); Set(x, "diskCurve", AnimationCurve.Linear(0, 0, 1, 1));
        });
        l.onInterraction.AddListener(g.StartPlay);
        Frames(1);
        return g;
    }

    // Pulling the lever turns lever and disk and plays the placed disk, which stays locked.
    [Fact]
    public void LeverPlaysThePlacedDisk()
    {
        var g = Gramo(out var lever, out var slot);
        var disk = Item("disk");
        slot.DropPlaceableOnLocation(disk);
        // With a disk, one pull plays one one-shot and locks the disk; after 0.25 s lever and slot
        // have turned, and after 1.05 s the lever is back at rest and open again while the slot
        // stays locked.
        lever.InterractionWithPlayerClick(null);
        Assert.Single(g.GetComponent<AudioSource>().playedOneShots);
        Assert.False(disk.isInterractable);
        Frames(5, 0.05f);
        Assert.NotEqual(0f, lever.transform.localEulerAngles.z);
        Assert.NotEqual(0f, slot.transform.localEulerAngles.y);
        Frames(16, 0.05f);
        Assert.Equal(Quaternion.identity, lever.transform.localRotation);
        Assert.True(lever.isInterractable);
        Assert.False(slot.isInterractable);
    }

    // With no disk nothing plays and the slot opens again after the turn, unless SetFinished was called.
    [Fact]
    public void NoDiskPlaysNothingUntilFinished()
    {
        var g = Gramo(out var lever, out var slot);
        // Without a disk the slot locks for the turn, then after 1.05 s reopens with nothing
        // played; after SetFinished a pull plays one one-shot with no disk placed.
        lever.InterractionWithPlayerClick(null);
        Assert.False(slot.isInterractable);
        Frames(21, 0.05f);
        Assert.Empty(g.GetComponent<AudioSource>().playedOneShots);
        Assert.True(slot.isInterractable);
        g.SetFinished();
        lever.InterractionWithPlayerClick(null);
        Assert.Single(g.GetComponent<AudioSource>().playedOneShots);
    }
}

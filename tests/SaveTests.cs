using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class SaveTests : PlayTest
{
    readonly List<string> log = new List<string>();
    MainClock clock;
    Party party;

    static UnityEvent Event(System.Action a) { var e = new UnityEvent(); e.AddListener(() => a()); return e; }

    // The game scene's save part: the player, puzzles, items, the main clock holding SaveManager and Party.
    // Puzzles come before SaveManager (its Awake lists them), SaveManager before Party (its Start finds the clock).
    SaveManager Game()
    {
        log.Clear();
        Make<PlayerInteractor>("Player");
        foreach (string p in new[] { "Hangers", "Mastermind" })
            Make<EnigmaSaveLink>(p, e =>
            {
                Set(e, "itemsToMarkUsed", p == "Hangers" ? new[] { "Cup" } : new string[0]);
                Set(e, "onFinishState", Event(() => log.Add(p + " done")));
                Set(e, "onNotFinishedState", Event(() => log.Add(p + " todo")));
            });
        foreach (string i in new[] { "Cup", "Lamp", "Item_Key0" }) Make<PlaceableItem>(i);
        var locs = new Location[12];
        var flaps = new Simple2PointsAnimation[12];
        for (int k = 0; k < 12; k++) { locs[k] = Make<Location>("Key" + k); flaps[k] = Make<Simple2PointsAnimation>("Flap" + k); }
        clock = Make<MainClock>("MainClock", c => { Set(c, "locations", locs); Set(c, "clapet", flaps); });
        var save = Make<SaveManager>("SaveManager", s => s.itemStates = new[] {
            new PlaceableItemStateStruct { name = "Cup" }, new PlaceableItemStateStruct { name = "Lamp" },
            new PlaceableItemStateStruct { name = "Item_Key0" } }, clock.transform);
        party = Make<Party>("Party", null, clock.transform);
        Frames(2);
        return save;
    }

    static T Find<T>(string name) where T : Component => System.Array.Find(Object.FindObjectsOfType<T>(true), c => c.name == name);
    static bool Exists(string name) => Find<Transform>(name) != null;

    // A new party is written; a finished puzzle, a placed clock key and the music come back.
    [Fact]
    public void SavedProgressComesBackInTheNextPlay()
    {
        var save = Game();
        PartyData data = PartyData.LoadDatas();
        Assert.Equal(3, data.itemsStates.Length);
        Assert.Equal(2, data.enigmasStates.Length);
        Assert.Equal(12, data.mainClockStruct.keys.Length);
        Assert.Equal(new[] { "Hangers todo", "Mastermind todo" }, log);

        Find<EnigmaSaveLink>("Hangers").MarkFinish();
        save.SetStateForItem("Cup", PlaceableItemStateStruct.State.NotFound); // the finished puzzle marks it Used at load
        save.SetCurrentMusic(3);
        clock.SetKey(0); // saves the party

        Restart();
        save = Game();
        Assert.Equal(new[] { "Hangers done", "Mastermind todo" }, log);
        Assert.False(Exists("Cup") || Exists("Item_Key0"));
        Assert.True(Exists("Lamp"));
        Assert.True(clock.keys[0]);
        Assert.False(clock.keys[1]);
        Assert.False(Find<Location>("Key0").isInterractable);
        Frames(60); // the flap opens
        Assert.False(Find<Simple2PointsAnimation>("Flap0").isOnZeroPosition);
        Assert.Equal(3, save.currentMusic);

        // A save with a shorter item list loads what it holds, and the next save writes every item.
        data = PartyData.LoadDatas();
        data.itemsStates = new[] { 0 };
        PartyData.SaveDatas(data);
        Restart();
        Game();
        Assert.True(Party.isLoaded);
        party.SaveParty();
        Assert.Equal(3, PartyData.LoadDatas().itemsStates.Length);
        Assert.Null(Host.lastException);
    }

    // DeleteParty removes the file, and the next start is a new party.
    [Fact]
    public void DeletedPartyStartsOver()
    {
        Game();
        Find<EnigmaSaveLink>("Mastermind").MarkFinish();
        party.SaveParty();
        party.DeleteParty();
        Assert.False(File.Exists(Path.Combine(dataPath, "Darkest.room")));

        Restart();
        Game();
        Assert.Equal(new[] { "Hangers todo", "Mastermind todo" }, log);
        Assert.True(File.Exists(Path.Combine(dataPath, "Darkest.room")));
    }

    // ChapiterManager waits for the load, then raises chapter 1, 2 or 3 by the finished puzzles.
    [Theory]
    [InlineData(new string[0], 1)]
    [InlineData(new[] { "Hangers" }, 2)]
    [InlineData(new[] { "Mastermind", "Hangers" }, 3)]
    public void ChapterFollowsFinishedPuzzles(string[] finished, int chapter)
    {
        Game();
        foreach (string p in finished) Find<EnigmaSaveLink>(p).MarkFinish();
        party.SaveParty();

        Restart();
        var raised = new List<int>();
        Make<ChapiterManager>("Chapters", c =>
        {
            Set(c, "nameChapiterTwo", "Hangers");
            Set(c, "nameChapiterThree", "Mastermind");
            Set(c, "chapiterOneState", Event(() => raised.Add(1)));
            Set(c, "chapiterTwoState", Event(() => raised.Add(2)));
            Set(c, "chapiterThreeState", Event(() => raised.Add(3)));
        });
        Game();
        Assert.Equal(new[] { chapter }, raised);
    }
}

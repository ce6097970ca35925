/*
 * Builds each order and slot puzzle in code and drives it the way play does: Interractable clicks,
 * Location drops and Roll steps. Count hooks tally each puzzle's UnityEvents, and each hook
 * returns a function that reads the running total. Clicks go through InterractionWithPlayerClick
 * with a null player, so the button's onInterraction listener does the work. Piston and roll tests
 * step Frames after each input so the movements finish before anything is checked. Safe and Press
 * share the pistons field, so Press always acts on the pistons of the most recently built safe.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class OrderPuzzleTests : PuzzleScene
{
    // Three buttons; a click adds the button's value (1 to 3) to an order puzzle.
    static Interractable[] Buttons(System.Action<int> add) => Enumerable.Range(1, 3).Select(v =>
    {
        // Each button is built separately, and v is the lambda's own parameter, so each listener
        // keeps its own value of 1, 2 or 3.
        var b = Make<Interractable>("Button");
        b.onInterraction.AddListener(() => add(v));
        return b;
    }).ToArray();

    /// <summary>
    /// Values are 1-based, so value v clicks b[v - 1].
    /// </summary>
    static void Click(Interractable[] b, params int[] values) { foreach (int v in values) b[v - 1].InterractionWithPlayerClick(null); }

    // The plain order puzzle takes the last values; the resetable one resets on a wrong set.
    [Fact]
    public void OrderEnigmasLastValuesOrReset()
    {
        var plain = Make<InteractionOrderEnigma>("Plain", e => Set(e, "solution", new[] { 2, 1, 3 }));
        var resetable = Make<InteractionResetableOrderEnigma>("Resetable", e => Set(e, "solution", new[] { 2, 1, 3 }));
        // Each Count result is a function that reads the event's tally when called, so the tuples
        // below show the totals at that moment.
        System.Func<int> solved = Count(plain, "onFindSolution"), won = Count(resetable, "onFindSolution"), reset = Count(resetable, "onResetSolution");
        // One row of buttons feeds both puzzles, so every click reaches both with the same value.
        var buttons = Buttons(v => { plain.AddValue(v); resetable.AddValue(v); });
        Frames(1);
        // The resetable puzzle judges each group of three values: 1, 2, 1 is a wrong group and
        // resets it, and 3 is left pending. The plain puzzle matches its last three values, 2, 1,
        // 3, and solves.
        Click(buttons, 1, 2, 1, 3);
        Assert.Equal((1, 0, 1), (solved(), won(), reset()));
        // The pending 3 followed by 2 and 1 forms a second wrong group, which causes a second
        // reset.
        Click(buttons, 2, 1);
        Assert.Equal(2, reset());
        // A clean 2, 1, 3 solves the resetable puzzle and brings the plain puzzle's total to two.
        Click(buttons, 2, 1, 3);
        Assert.Equal((2, 1, 2), (solved(), won(), reset()));
    }

    // RotativeRoomManager ends once each key of its set is given, repeats ignored.
    [Fact]
    public void RotativeRoomNeedsEachKey()
    {
        var rooms = Make<RotativeRoomManager>("Rooms", r => Set(r, "keysId", new[] { 1, 2, 3 }));
        var done = Count(rooms, "onFinishEvent");
        // The repeated 3 adds nothing, and key 2 is still missing, so the puzzle does not finish
        // yet.
        foreach (int k in new[] { 3, 3, 1 }) rooms.SetKey(k);
        Assert.Equal(0, done());
        rooms.SetKey(2);
        Assert.Equal(1, done());
    }

    // LocationsOrderEnigma needs all slots valid, then locks; SecretK7Door both filled.
    [Fact]
    public void SlotOrderPuzzles()
    {
        // Both slots and both pieces share the k7 id, so either piece can be dropped on either
        // slot.
        Location a = Slot("k7", "a"), b = Slot("k7", "b");
        var order = Make<LocationsOrderEnigma>("Order", o => Set(o, "locations", new[] { a, b }));
        var door = Make<SecretK7Door>("Door", d => { Set(d, "A", a); Set(d, "B", b); });
        System.Func<int> ordered = Count(order, "onSuccesEvent"), opened = Count(door, "onSuccesEvent");
        // Both puzzles re-check on every placement on either slot.
        foreach (var l in new[] { a, b }) { Ev(l, "onPlacedEvent").AddListener(order.Verify); Ev(l, "onPlacedEvent").AddListener(door.Verify); }
        Placeable ka = Piece("k7", "a"), kb = Piece("k7", "b");

        // Both crossed drops are accepted. The door only needs both slots filled, so it opens; the
        // order puzzle needs each piece on its own slot, so it does not solve.
        Assert.True(a.DropPlaceableOnLocation(kb));
        Assert.Equal(0, opened());
        Assert.True(b.DropPlaceableOnLocation(ka));
        Assert.Equal((0, 1), (ordered(), opened()));

        // Clearing each piece's parent before the release detaches it from its slot, which frees
        // both slots for the matching drops.
        foreach (var l in new[] { a, b }) { l.currentPlaceableLinked.transform.parent = null; l.ReleasePlaceableOnLocation(); }
        a.DropPlaceableOnLocation(ka);
        b.DropPlaceableOnLocation(kb);
        Assert.Equal(1, ordered());
        // Once solved, the order puzzle locks both slots and both pieces.
        Assert.False(a.isInterractable || b.isInterractable || ka.isInterractable || kb.isInterractable);
    }

    Simple2PointsAnimation[] pistons;

    // A safe of six pistons valued 1 to 6; pressing one pushes it and gives its value.
    SafePistonBox Safe(bool random, bool fromFirst, int[] solution = null)
    {
        // Six pistons, each with its own Interractable and a 0.1 s movement.
        var p = pistons = Enumerable.Range(0, 6).Select(_ => Make<Simple2PointsAnimation>("Piston", s =>
        {
            s.gameObject.AddComponent<Interractable>();
            Set(s, "animationTime", 0.1f);
        })).ToArray();
        var box = Make<SafePistonBox>("Safe", s =>
        {
            // Without a given solution, the default order 4, 2, 6, 1, 5, 3 is used.
            Set(s, "pistons", p); Set(s, "solution", solution ?? new[] { 4, 2, 6, 1, 5, 3 });
            Set(s, "generateRandomSolution", random); Set(s, "needToFindFirst", fromFirst);
        });
        for (int i = 0; i < 6; i++)
        {
            var s = p[i]; int v = i + 1;
            // A press pushes its piston and then reports value i + 1; s and v are declared inside
            // the loop, so each listener keeps its own piston and value.
            s.GetComponent<Interractable>().onInterraction.AddListener(() => { s.GoToOneState(); box.AddValue(v); });
        }
        Frames(1);
        return box;
    }

    void Press(params int[] values)
    {
        foreach (int v in values) pistons[v - 1].GetComponent<Interractable>().InterractionWithPlayerClick(null);
        // Ten frames give the 0.1 s movements time to finish before any check.
        Frames(10);
    }

    // A shuffled order, entered from any of its values round, opens the safe.
    [Fact]
    public void SafeOpensOnShuffledOrderFromAnyStart()
    {
        // The fixed seed makes the shuffled solution the same on every run.
        Random.InitState(5);
        var box = Safe(true, false);
        System.Func<int> won = Count(box, "onSuccesEvent"), failed = Count(box, "onFailEvent");
        var order = Get<List<int>>(box, "theSolution");
        // The shuffle is a permutation of 1 to 6.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, order.OrderBy(v => v));
        // Indices 2 to 7 mod 6 pick order[2] through order[5], then order[0] and order[1]. That is
        // the whole cycle started at its third value, which is accepted because needToFindFirst is
        // false.
        Press(Enumerable.Range(2, 6).Select(i => order[i % 6]).ToArray());
        Assert.Equal((1, 0), (won(), failed()));
        Assert.All(pistons, s => Assert.False(s.isOnZeroPosition));
    }

    // From the first value only; a wrong press resets the pistons; finished, they lock.
    [Fact]
    public void SafeWrongPressResetsPistons()
    {
        var box = Safe(false, true);
        System.Func<int> won = Count(box, "onSuccesEvent"), failed = Count(box, "onFailEvent");
        Press(1);
        // In 4, 2, 6, 1, 5, 3, value 5 follows 1, but needToFindFirst requires the first press to
        // be 4, so the safe fails and every piston returns to zero.
        Press(5); // right rotation, wrong start
        Assert.Equal(1, failed());
        Assert.All(pistons, s => Assert.True(s.isOnZeroPosition));
        // Five correct values are one short of the six-value solution, so the safe is not opened
        // yet.
        Press(4, 2, 6, 1, 5);
        Assert.Equal((0, 1), (won(), failed()));
        // The finish state pushes and locks every piston, so pressing 3 afterwards opens nothing.
        box.SetToFinishState();
        Press(3);
        Assert.Equal(0, won());
        Assert.All(pistons, s => Assert.False(s.isOnZeroPosition || s.GetComponent<Interractable>().isInterractable));

        // A solution of four values opens after those four.
        box = Safe(false, true, new[] { 4, 2, 6, 1 });
        // Safe replaces the pistons field, so both this count and Press now use the new safe.
        won = Count(box, "onSuccesEvent");
        Press(4, 2, 6, 1);
        Assert.Equal(1, won());
    }

    static TableDisk Disk(int start, int correct, Transform parent = null) => MakeRoll(4, parent, r =>
    {
        Set(r, "beginOnPosition", start);
        Set(r.gameObject.AddComponent<TableDisk>(), "correctPosition", correct);
        r.gameObject.AddComponent<Interractable>();
    }).GetComponent<TableDisk>();

    /// <summary>
    /// Reads the emission colour of the renderer's material. A lit piece is asserted as red above
    /// 1, an unlit one as black.
    /// </summary>
    static Color Emission(Component c) => c.GetComponent<Renderer>().material.GetColor("_EmissionColor");

    // Rooms aligned light the table, then the disks in place solve it, once.
    [Fact]
    public void TableDisksSolvedWhenRoomsAlignedAndDisksRight()
    {
        // The rooms start at positions 0, 0 and 1, so they are not aligned until the third one
        // moves.
        var rooms = new[] { 0, 0, 1 }.Select(p => MakeRoll(4, more: r => Set(r, "beginOnPosition", p))).ToArray();
        // The first disk already sits at its correct position 2; the second sits at 2 but needs 3.
        var disks = new[] { Disk(2, 2), Disk(2, 3) };
        var lamp = Lamp();
        var table = Make<TableDiskManager>("Table", t =>
        {
            Set(t, "rooms_1", rooms[0]); Set(t, "room_2", rooms[1]); Set(t, "room_3", rooms[2]);
            Set(t, "Rend_5", lamp); Set(t, "tableDisks", disks);
        });
        var won = Count(table, "onSuccesEvent");
        // Every roll's end of movement re-runs Verify, so the steps below are judged as soon as
        // they stop.
        foreach (var r in rooms.Concat(disks.Select(d => d.GetComponent<Roll>()))) Ev(r, "onEndMoving").AddListener(table.Verify);
        Frames(1);
        // Verify is called directly: the rooms are not aligned, so the lamp stays black.
        table.Verify();
        Assert.Equal(Color.black, Emission(lamp));

        // One step down brings the third room from 1 to the others' 0, which aligns the rooms and
        // lights the lamp, while the second disk is still wrong.
        rooms[2].OneStepDown();
        Frames(10);
        Assert.Equal((true, 0), (Emission(lamp).r > 1f, won()));
        // One step up takes the second disk from 2 to its correct 3, which solves the table.
        disks[1].GetComponent<Roll>().OneStepUp();
        Frames(10);
        Assert.Equal(1, won());
        table.Verify(); // once only
        Assert.Equal(1, won());
    }

    // A clue pair lights when the neighbour shows the linked position; finish sets a disk.
    [Fact]
    public void TableDiskCluePairsAndFinishState()
    {
        var parent = new GameObject("Disks").transform;
        // Disk a starts at 0 and is correct at 1; disk b starts at 1.
        TableDisk a = Disk(0, 1, parent), b = Disk(1, 1, parent);
        TableDiskClue5 Clue(TableDisk d) => Make<TableDiskClue5>("Clue", c =>
        {
            c.gameObject.AddComponent<MeshRenderer>().material = new Material((Shader)null);
            // positionLinked gives, for a disk's own position, the position its neighbour must
            // show; a at 0 needs b at positionLinked[0], which is 2.
            c.itSelf = d; Set(c, "positionLinked", new[] { 2, 3, 0, 1 });
        }, parent);
        TableDiskClue5 ca = Clue(a), cb = Clue(b);
        Set(ca, "neighbour_5", cb); Set(cb, "neighbour_5", ca);
        // b's movement updates a's clue, which lights or dims both clue pieces together.
        Ev(b.GetComponent<Roll>(), "onEndMoving").AddListener(ca.UpdateState);
        Frames(1);

        // b shows 1, not 2, so the pair stays dark.
        ca.UpdateState();
        Assert.Equal(Color.black, Emission(cb));
        b.GetComponent<Roll>().OneStepUp(); // b shows 2, linked to a's 0
        Frames(10);
        Assert.True(Emission(ca).r > 1f && Emission(cb).r > 1f);

        // cb is dimmed first, so its glow after the finish shows that setting a's finish state
        // relit the pair.
        cb.SetEmissive(false);
        a.SetToFinishState();
        Assert.Equal(1, a.getRollPosition);
        Assert.False(a.GetComponent<Interractable>().isInterractable);
        Assert.True(Emission(cb).r > 1f);
    }

    // A piece of width x height Full cells, its last cell Empty when not full.
    static Placeable Wood(int offsetX = 0, bool full = true, int width = 2, int height = 2) => Piece("wood", more: p =>
    {
        var w = p.gameObject.AddComponent<WoodPiece>();
        Set(w, "width", width); Set(w, "height", height); Set(w, "widthOffset", offsetX);
        // For example, a 2 x 2 piece has four cells, and a not-full one has its fourth cell Empty.
        var cells = Enumerable.Repeat(WoodPiece.cellState.Full, width * height).ToArray();
        if (!full) cells[cells.Length - 1] = WoodPiece.cellState.Empty;
        Set(w, "datas", cells);
    });

    // A plank with a wood slot at each coordinate; each placing or removal rebuilds its grid.
    static Location[] Plank(GameObject fake, Simple2PointsAnimation door, params (int, int)[] coordinates)
    {
        var plank = Make<WoodPiecesPlank>("Plank", p =>
        {
            Set(p, "fakeWoodPieces", fake); Set(p, "opened", door);
            foreach (var c in coordinates)
                Slot("wood", parent: p.transform, more: l => Set(l.gameObject.AddComponent<IntCoordinate>(), "coordinate", new Vector2Int(c.Item1, c.Item2)));
        });
        var at = plank.GetComponentsInChildren<Location>();
        // Both placement and removal call AddWoodPiece, so the grid is rebuilt from whatever
        // pieces are currently placed.
        foreach (var l in at) { Ev(l, "onPlacedEvent").AddListener(plank.AddWoodPiece); Ev(l, "onRemovedEvent").AddListener(plank.AddWoodPiece); }
        // A filled grid raises succesEvent, which locks every slot on that plank.
        Ev(plank, "succesEvent").AddListener(plank.LockAll);
        return at;
    }

    // Pieces overlapping or outside are refused, taken off free cells; a full grid opens once; power finishes.
    [Fact]
    public void WoodPlankRefusesOverlapsAndFinishesWithPower()
    {
        // The object starts inactive so that its activation by power can be seen.
        var fake = new GameObject("Fake");
        fake.SetActive(false);
        var door = Make<Simple2PointsAnimation>("Door");
        // Both planks share the fake pieces and the door. From the second plank, the grid is 7 x
        // 6: a 7 x 6 piece with one empty cell plus a 1 x 1 piece at (6, 5) fill it.
        var at = Plank(fake, door, (0, 0), (1, 1), (6, 0), (0, 4));
        var whole = Plank(fake, door, (0, 0), (6, 5));
        var opens = Count(whole[0].transform.parent.GetComponent<WoodPiecesPlank>(), "succesEvent");
        Placeable a = Wood(), b = Wood(), corner = Wood(full: false), shifted = Wood(offsetX: -1);
        Placeable big = Wood(full: false, width: 7, height: 6), last = Wood(width: 1, height: 1);
        Frames(1);
        // a covers (0,0) to (1,1), so b overlaps it at (1,1); at (6,0), b would reach column 7,
        // outside the grid; at (0,4), it fits rows 4 and 5.
        Assert.Equal((true, false, false, true), (at[0].DropPlaceableOnLocation(a), at[1].DropPlaceableOnLocation(b), at[2].DropPlaceableOnLocation(b), at[3].DropPlaceableOnLocation(b)));
        // Removing a and b, which sits at (0,4), frees the cells at (1,1) for b.
        foreach (int i in new[] { 0, 3 }) { at[i].currentPlaceableLinked.transform.parent = null; at[i].ReleasePlaceableOnLocation(); }
        Assert.True(at[1].DropPlaceableOnLocation(b));
        // The -1 offset moves the piece to columns -1 and 0; that avoids b at (1,1) but leaves the
        // grid, so the piece is refused.
        Assert.False(at[0].DropPlaceableOnLocation(shifted));
        Assert.True(at[0].DropPlaceableOnLocation(corner)); // its empty cell over b's
        // The big piece fills 41 of the 42 cells.
        Assert.True(whole[0].DropPlaceableOnLocation(big));
        Assert.Equal(0, opens());            // one cell short
        Assert.True(whole[1].DropPlaceableOnLocation(last));
        Assert.Equal(1, opens());
        Assert.All(whole, l => Assert.False(l.isInterractable));

        // With power on, the fake pieces appear, the door moves, the first plank locks, and pieces
        // a and b are destroyed, which Unity's == null reports.
        SaveManager.getInstance.ActiveElectricity();
        Frames(10);
        Assert.True(fake.activeSelf);
        Assert.False(door.isOnZeroPosition);
        Assert.All(at, l => Assert.False(l.isInterractable));
        Assert.True(a == null && b == null);
    }
}

/*
 * Exercises four puzzle components in a scene harness: the mastermind, the cuckoo-clock code, the
 * hangers bar and the pentagram candles. Each test builds objects with the base class's factory
 * helpers and wires their events by name. It then advances frames and checks what is visible:
 * light colours, ring counts, rotation angles and how many times a success event fired. The
 * mastermind tests share the rolls, eyes and button fields, which Master fills, so Shown only
 * works after Master has run. Power comes from SaveManager.getInstance.ActiveElectricity.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : PuzzleScene
{
    /// <summary>
    /// Master sets these three fields, and the cuckoo test sets rolls again; Shown and the
    /// assertions read them after the puzzle is built.
    /// </summary>
    Roll[] rolls;
    DollEyes[] eyes;
    Renderer button;

    /// <summary>
    /// Builds four six-position rolls, four eyes and a button lamp, then a Mastermind wired to all
    /// of them and to a success sound of one clip. Each part is kept in a field for the asserts and
    /// also handed to the puzzle.
    /// </summary>
    Mastermind Master()
    {
        var r = rolls = Enumerable.Range(0, 4).Select(_ => MakeRoll(6)).ToArray();
        var e = eyes = Enumerable.Range(0, 4).Select(_ => Make<DollEyes>("Eye", d =>
        {
            // The eye's only light sits on its own object, which is why Shown can read it back
            // with GetComponent<Light>.
            Set(d, "eyesLights", new[] { d.gameObject.AddComponent<Light>() });
            Set(d, "redLight", Color.red); Set(d, "whiteLight", Color.white);
        })).ToArray();
        var b = button = Lamp("Button");
        var sound = ScriptableObject.CreateInstance<SoundData>();
        sound.clips = new[] { new AudioClip() };
        return Make<Mastermind>("Mastermind", m =>
        {
            m.gameObject.AddComponent<AudioRandomiser>();
            Set(m, "rolls", r); Set(m, "eyes", e); Set(m, "BtnRenderers", new[] { b }); Set(m, "succesSound", sound);
        });
    }

    // Eyes as shown: R exact (red), W value (white), - off.
    string Shown() => string.Concat(eyes.Select(e => e.GetComponent<Light>() is var l && !l.enabled ? '-' : l.color == Color.red ? 'R' : 'W'));

    // With power, rolls turned to the random code solve the mastermind.
    [Fact]
    public void MastermindSolvedByRollsOncePowered()
    {
        // Seeds Unity's random generator so the solution the mastermind draws is the same on every
        // run.
        Random.InitState(3);
        var m = Master();
        // Every roll confirms the guess when it stops moving, so the final roll move below
        // triggers scoring without a direct call.
        foreach (var r in rolls) Ev(r, "onEndMoving").AddListener(m.ConfirmEnters);
        var solved = Count(m, "onResolved");
        // After one unpowered frame, no roll may be enabled yet.
        Frames(1);
        Assert.DoesNotContain(rolls, r => r.enabled);

        SaveManager.getInstance.ActiveElectricity();
        Assert.All(rolls, r => Assert.True(r.enabled));
        Assert.True(button.material.IsKeywordEnabled("_EMISSION"));

        // Reads the drawn code; each digit must fit the six roll positions, 0 to 5.
        var code = Get<int[]>(m, "solution");
        Assert.All(code, d => Assert.InRange(d, 0, 5));
        for (int i = 0; i < 3; i++) rolls[i].SetToPosition(code[i]);
        // The last roll is placed one below its digit and stepped up, so the solving entry arrives
        // through a real move and its end event. For example, with code[3] = 0 it starts at 5, and
        // the test relies on the step wrapping to 0.
        rolls[3].SetToPosition((code[3] + 5) % 6);
        rolls[3].OneStepUp();
        // Ten frames let the stepped roll finish moving and raise onEndMoving.
        Frames(10);
        Assert.Equal(1, solved());
        Assert.Equal("RRRR", Shown());
        Assert.Single(m.GetComponent<AudioSource>().playedOneShots);
    }

    // No scoring without power; exact hits, then value hits, each digit counted once.
    [Fact]
    public void MastermindShowsExactThenValueHits()
    {
        var m = Master();
        var solved = Count(m, "onResolved");
        Frames(1);
        // Overwrites the drawn code after the first frame, so the result no longer depends on the
        // random draw.
        Set(m, "solution", new[] { 1, 1, 2, 3 });
        int[] guess = { 1, 2, 1, 1 };
        for (int i = 0; i < 4; i++) rolls[i].SetToPosition(guess[i]);
        m.ConfirmEnters();
        // Without power, ConfirmEnters lights no eye.
        Assert.Equal("----", Shown());
        SaveManager.getInstance.ActiveElectricity();
        m.ConfirmEnters();
        // Code 1123 against guess 1211: position 0 is exact (R). The rest of the code, 1 2 3, and
        // the rest of the guess, 2 1 1, share a 2 and one 1 (W W). The guess's second 1 has no
        // partner left, so the last eye stays off.
        Assert.Equal("RWW-", Shown());
        Assert.Equal(0, solved());
    }

    // The cuckoo groups ring in turn; rolls set to the code solve and silence them.
    [Fact]
    public void CuckooGroupsRingAndCodeEndsThem()
    {
        var clocks = Enumerable.Range(0, 4).Select(_ => Make<AudioSource>("Cuckoo", s => s.gameObject.AddComponent<Animator>())).ToArray();
        var manager = Make<CuckooManager>("Cuckoos", c =>
        {
            // One second between clocks and three after a full sequence give the pattern the ring
            // counts check: each group once, then the first group again after the pause.
            Set(c, "timeBetweenClock", 1f); Set(c, "timeAfterSequence", 3f);
            string[] group = { "first", "second", "third", "fourth" };
            for (int i = 0; i < 4; i++) Set(c, group[i] + "CuckooClocks", new[] { clocks[i] });
        });
        var r = rolls = Enumerable.Range(0, 3).Select(_ => MakeRoll(10)).ToArray();
        // Three ten-position rolls must read 3, 0, 7.
        var enigma = Make<CuckooClocksEnigma>("Enigma", e => { Set(e, "solution", new[] { 3, 0, 7 }); Set(e, "rolls", r); });
        foreach (var roll in rolls) Ev(roll, "onEndMoving").AddListener(enigma.CheckCode);
        Ev(enigma, "onSuccessEvent").AddListener(manager.EndCuckoosEnigma);
        var solved = Count(enigma, "onSuccessEvent");
        string Rings() => string.Concat(clocks.Select(c => c.playCount));

        Frames(20, 0.25f);
        Assert.Equal("1111", Rings());
        Assert.Equal("Base Layer.CuckooAnimation", clocks[3].GetComponent<Animator>().currentState);
        Frames(10, 0.25f);
        Assert.Equal("2111", Rings()); // after the pause, the first group again

        enigma.CheckCode();
        // Positions 7, 0, 3 give (10-7)=3, (10-0)%10=0 and (10-3)=7, which is the solution. Yet no
        // success is counted until a roll move ends with CheckCode.
        enigma.SetToFinish(); // position p shows the digit (10 - p) % 10
        Assert.Equal(new[] { 7, 0, 3 }, rolls.Select(x => x.currentPosition));
        // Moving roll 0 off the code and back shows that only the matching end position raises
        // success, once.
        rolls[0].OneStepUp();
        Frames(6);
        Assert.Equal(0, solved());
        rolls[0].OneStepDown();
        Frames(6);
        Assert.Equal(1, solved());
        // Success called EndCuckoosEnigma, so ten more seconds of frames add no rings.
        Frames(40, 0.25f);
        Assert.Equal("2111", Rings());
    }

    /// <summary>
    /// A cloth is a placeable with id "cloth" whose HangerCloth carries the given weight.
    /// </summary>
    static Placeable Cloth(float weight) => Piece("cloth", more: p => Set(p.gameObject.AddComponent<HangerCloth>(), "clothWeight", weight));

    // Weights tilt the bar; only level with five cloths solves it and locks them.
    [Fact]
    public void HangersBarLevelWithFiveClothsSolves()
    {
        var bar = Make<HangersBarEnigma>("Bar", h => Set(h, "maximumRotationAngle", 40f));
        // The five cloth hooks are children of the bar, so the bar's tilt reaches them.
        var hooks = Enumerable.Range(1, 5).Select(i => Slot("cloth", parent: bar.transform)).ToArray();
        for (int i = 0; i < 5; i++)
        {
            Set(bar, "barLocation" + (i + 1), hooks[i].gameObject);
            Ev(hooks[i], "onPlacedEvent").AddListener(bar.HangerExchange);
        }
        var solved = Count(bar, "onSuccesEvent");
        var cloths = Enumerable.Range(0, 5).Select(_ => Cloth(1f)).ToArray();
        // The middle hook stays empty, so only four cloths hang and the bar cannot be solved yet.
        foreach (int i in new[] { 0, 1, 3, 4 }) Assert.True(hooks[i].DropPlaceableOnLocation(cloths[i]));
        // Unparents the hanging piece before releasing hook 4, then hangs the new piece there.
        void Swap(Placeable p) { hooks[4].currentPlaceableLinked.transform.parent = null; hooks[4].ReleasePlaceableOnLocation(); hooks[4].DropPlaceableOnLocation(p); }
        Swap(Cloth(9.75f)); // 2 + 1.5 - 1.5 - 19.5 = -17.5: half the way down
        hooks[2].DropPlaceableOnLocation(cloths[2]);
        Frames(150);
        // 340 degrees is -20, half of the 40-degree maximum; the tilt is wrong, so nothing is
        // solved.
        Assert.Equal(340f, bar.transform.localEulerAngles.x, 1);
        Assert.Equal(340f, hooks[0].transform.localEulerAngles.x, 1);
        Assert.Equal(0, solved());
        // With all five weights back at 1 the bar is level and solves at once, without waiting
        // frames, then locks every cloth.
        Swap(cloths[4]);
        Assert.Equal(1, solved());
        Assert.All(cloths, c => Assert.False(c.isInterractable));
    }

    // A burnt-out candle must be placed again; all lit at once solves and keeps them lit.
    [Fact]
    public void PentagramAllCandlesLitAtOnceSolves()
    {
        var penta = Make<PentagramEnigma>("Pentagram", p =>
        {
            // Success stops this particle system; the last assert checks that it stopped emitting.
            Set(p, "flam", p.gameObject.AddComponent<ParticleSystem>());
            for (int i = 0; i < 3; i++) Slot("candle", parent: p.transform, more: l =>
            {
                var c = l.gameObject.AddComponent<Candle>();
                // Each candle's wick lasts two seconds, and its flame object shows whether it is
                // lit.
                Set(c, "candleWickTime", 2f); Set(c, "particleFlame", new GameObject("Flame"));
            });
        });
        var candles = penta.GetComponentsInChildren<Candle>();
        var at = candles.Select(c => c.GetComponent<Location>()).ToArray();
        // Placing a candle both starts its own timer and rechecks all three, so the last placement
        // decides the result.
        for (int i = 0; i < 3; i++) { Ev(at[i], "onPlacedEvent").AddListener(candles[i].BeginCandleTimer); Ev(at[i], "onPlacedEvent").AddListener(penta.CheckPentagramSolution); }
        var solved = Count(penta, "onSuccesEvent");
        bool Lit(int i) => Get<GameObject>(candles[i], "particleFlame").activeSelf;
        Frames(1);
        var first = Piece("candle");
        at[0].DropPlaceableOnLocation(first);
        // Enough frames for the first candle to burn out before the other two are placed.
        Frames(110);
        Assert.False(Lit(0));
        at[1].DropPlaceableOnLocation(Piece("candle"));
        at[2].DropPlaceableOnLocation(Piece("candle"));
        // Two lit candles and one burnt out do not solve the pentagram.
        Assert.Equal(0, solved());

        first.transform.parent = null; // taken off, as a click does
        at[0].ReleasePlaceableOnLocation();
        at[0].DropPlaceableOnLocation(first);
        Assert.Equal(1, solved());
        // After the solve the wicks no longer run out: all three stay lit and their places are
        // locked.
        Frames(200);
        Assert.True(Lit(0) && Lit(1) && Lit(2));
        Assert.All(at, l => Assert.False(l.isInterractable));
        Assert.Equal(ParticleSystemStopBehavior.StopEmitting, penta.GetComponent<ParticleSystem>().lastStopBehavior);
    }
}

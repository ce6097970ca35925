using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : PuzzleScene
{
    Roll[] rolls;
    DollEyes[] eyes;
    Renderer button;

    Mastermind Master()
    {
        var r = rolls = Enumerable.Range(0, 4).Select(_ => MakeRoll(6)).ToArray();
        var e = eyes = Enumerable.Range(0, 4).Select(_ => Make<DollEyes>("Eye", d =>
        {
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

    // Job 19: with power, rolls turned to the random code solve the mastermind.
    [Fact]
    public void MastermindSolvedByRollsOncePowered()
    {
        Random.InitState(3);
        var m = Master();
        foreach (var r in rolls) Ev(r, "onEndMoving").AddListener(m.ConfirmEnters);
        var solved = Count(m, "onResolved");
        Frames(1);
        Assert.DoesNotContain(rolls, r => r.enabled);

        SaveManager.getInstance.ActiveElectricity();
        Assert.All(rolls, r => Assert.True(r.enabled));
        Assert.True(button.material.IsKeywordEnabled("_EMISSION"));

        var code = Get<int[]>(m, "solution");
        Assert.All(code, d => Assert.InRange(d, 0, 5));
        for (int i = 0; i < 3; i++) rolls[i].SetToPosition(code[i]);
        rolls[3].SetToPosition((code[3] + 5) % 6);
        rolls[3].OneStepUp();
        Frames(10);
        Assert.Equal(1, solved());
        Assert.Equal("RRRR", Shown());
        Assert.Single(m.GetComponent<AudioSource>().playedOneShots);
    }

    // Job 19: no scoring without power; exact hits first, then value hits, each digit counted once.
    [Fact]
    public void MastermindShowsExactThenValueHits()
    {
        var m = Master();
        var solved = Count(m, "onResolved");
        Frames(1);
        Set(m, "solution", new[] { 1, 1, 2, 3 });
        int[] guess = { 1, 2, 1, 1 };
        for (int i = 0; i < 4; i++) rolls[i].SetToPosition(guess[i]);
        m.ConfirmEnters();
        Assert.Equal("----", Shown());
        SaveManager.getInstance.ActiveElectricity();
        m.ConfirmEnters();
        Assert.Equal("RWW-", Shown());
        Assert.Equal(0, solved());
    }

    // Job 20: the four cuckoo groups ring in turn; the rolls set to the code solve and silence them.
    [Fact]
    public void CuckooGroupsRingAndCodeEndsThem()
    {
        var clocks = Enumerable.Range(0, 4).Select(_ => Make<AudioSource>("Cuckoo", s => s.gameObject.AddComponent<Animator>())).ToArray();
        var manager = Make<CuckooManager>("Cuckoos", c =>
        {
            Set(c, "timeBetweenClock", 1f); Set(c, "timeAfterSequence", 3f);
            Set(c, "firstCuckooClocks", new[] { clocks[0] }); Set(c, "secondCuckooClocks", new[] { clocks[1] });
            Set(c, "thirdCuckooClocks", new[] { clocks[2] }); Set(c, "fourthCuckooClocks", new[] { clocks[3] });
        });
        var r = rolls = Enumerable.Range(0, 3).Select(_ => MakeRoll(10)).ToArray();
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

        rolls[0].SetToPosition(8);
        rolls[2].SetToPosition(3);
        rolls[0].OneStepDown(); // position 7 shows the digit 3
        Frames(6);
        Assert.Equal(1, solved());
        Frames(40, 0.25f);
        Assert.Equal("2111", Rings());
    }

    // Job 20: a wrong code does not solve; SetToFinish turns the rolls to the code.
    [Fact]
    public void CuckooCodeWrongThenSetToFinish()
    {
        var r = MakeRoll(10);
        var enigma = Make<CuckooClocksEnigma>("Enigma", e => { Set(e, "solution", new[] { 3 }); Set(e, "rolls", new[] { r }); });
        var solved = Count(enigma, "onSuccessEvent");
        r.SetToPosition(3);
        enigma.CheckCode();
        Assert.Equal(0, solved());
        enigma.SetToFinish();
        Assert.Equal(7, r.currentPosition);
        enigma.CheckCode();
        Assert.Equal(1, solved());
    }

    HangersBarEnigma bar;
    Location[] hooks;

    void Hangers()
    {
        var b = bar = Make<HangersBarEnigma>("Bar", h => Set(h, "maximumRotationAngle", 40f));
        hooks = Enumerable.Range(1, 5).Select(i => Slot("cloth", parent: b.transform)).ToArray();
        for (int i = 0; i < 5; i++)
        {
            Set(bar, "barLocation" + (i + 1), hooks[i].gameObject);
            Ev(hooks[i], "onPlacedEvent").AddListener(bar.HangerExchange);
        }
    }

    static Placeable Cloth(float weight) => Piece("cloth", more: p => Set(p.gameObject.AddComponent<HangerCloth>(), "clothWeight", weight));

    // Job 21: level with five cloths solves the bar and locks them; level with four does not.
    [Fact]
    public void HangersBarLevelWithFiveClothsSolves()
    {
        Hangers();
        var solved = Count(bar, "onSuccesEvent");
        var cloths = Enumerable.Range(0, 5).Select(_ => Cloth(1f)).ToArray();
        foreach (int i in new[] { 0, 1, 3, 4 }) Assert.True(hooks[i].DropPlaceableOnLocation(cloths[i]));
        Assert.Equal(0, solved());
        hooks[2].DropPlaceableOnLocation(cloths[2]);
        Assert.Equal(1, solved());
        Assert.All(cloths, c => Assert.False(c.isInterractable));
    }

    // Job 21: the cloths' weights on their levers tilt the bar; five unlevel cloths do not solve it.
    [Fact]
    public void HangersBarTiltsByLeverWeights()
    {
        Hangers();
        var solved = Count(bar, "onSuccesEvent");
        float[] weights = { 1, 1, 1, 1, 9.75f }; // 2 + 1.5 - 1.5 - 19.5 = -17.5: half the way down
        for (int i = 0; i < 5; i++) hooks[i].DropPlaceableOnLocation(Cloth(weights[i]));
        Frames(150);
        Assert.Equal(340f, bar.transform.localEulerAngles.x, 1);
        Assert.Equal(340f, hooks[0].transform.localEulerAngles.x, 1);
        Assert.Equal(0, solved());
    }

    Candle[] candles;

    PentagramEnigma Pentagram()
    {
        var penta = Make<PentagramEnigma>("Pentagram", p =>
        {
            Set(p, "flam", p.gameObject.AddComponent<ParticleSystem>());
            for (int i = 0; i < 3; i++) Slot("candle", parent: p.transform, more: l =>
            {
                var flame = new GameObject("Flame");
                flame.SetActive(false);
                var c = l.gameObject.AddComponent<Candle>();
                Set(c, "candleWickTime", 2f); Set(c, "particleFlame", flame);
            });
        });
        candles = penta.GetComponentsInChildren<Candle>();
        foreach (var c in candles)
        {
            Ev(c.GetComponent<Location>(), "onPlacedEvent").AddListener(c.BeginCandleTimer);
            Ev(c.GetComponent<Location>(), "onPlacedEvent").AddListener(penta.CheckPentagramSolution);
        }
        Frames(1);
        return penta;
    }

    bool Lit(int i) => Get<GameObject>(candles[i], "particleFlame").activeSelf;
    bool Place(int i, Placeable p) => candles[i].GetComponent<Location>().DropPlaceableOnLocation(p);

    // Job 22: every candle lit at once solves the pentagram and keeps them lit.
    [Fact]
    public void PentagramAllCandlesLitSolves()
    {
        var penta = Pentagram();
        var solved = Count(penta, "onSuccesEvent");
        for (int i = 0; i < 3; i++) { Place(i, Piece("candle")); Frames(25); }
        Assert.Equal(1, solved());
        Frames(200);
        Assert.True(Lit(0) && Lit(1) && Lit(2));
        Assert.All(candles, c => Assert.False(c.GetComponent<Location>().isInterractable));
        Assert.Equal(ParticleSystemStopBehavior.StopEmitting, penta.GetComponent<ParticleSystem>().lastStopBehavior);
    }

    // Job 22: a candle burnt out before the last is placed leaves it unsolved until placed again.
    [Fact]
    public void PentagramBurntOutCandleMustBePlacedAgain()
    {
        var penta = Pentagram();
        var solved = Count(penta, "onSuccesEvent");
        var first = Piece("candle");
        Place(0, first);
        Frames(110);
        Assert.False(Lit(0));
        Place(1, Piece("candle"));
        Place(2, Piece("candle"));
        Assert.Equal(0, solved());

        first.transform.parent = null; // taken off, as a click does
        candles[0].GetComponent<Location>().ReleasePlaceableOnLocation();
        Place(0, first);
        Assert.Equal(1, solved());
    }
}

using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class BallsAndLightsTests : PlayTest
{
    static Material[] Mats(int n) { var m = new Material[n]; for (int i = 0; i < n; i++) m[i] = new Material((Shader)null); return m; }
    static void On(Component c, string ev, UnityAction a) => Get<UnityEvent>(c, ev).AddListener(a);
    static T Add<T>(Component c) where T : Component => c.gameObject.AddComponent<T>();
    int solved;

    // The ball track: distributors, the anchor slot, a turn whose way k opens at Roll position k, end points k.
    BawlDistributor[] dists = new BawlDistributor[4];
    BowlEndPoint[] ends = new BowlEndPoint[4];
    Roll roll; Location anchor; Renderer rails;
    void Track()
    {
        var shelf = new GameObject("Shelf").transform; shelf.position = Vector3.up * 5;   // the prefab lies off the origin
        var ball = Make<Placeable>("Ball", b => { Set(b, "id", "ball"); Add<AudioSource>(b); var w = Add<Bowl>(b); Set(w, "speed", 10f); Set(w, "stopClip", new AudioClip()); }, shelf);
        Host.MakePrefab(ball.gameObject);
        roll = Make<Roll>("Roll");
        var ways = new BowlWay[4];
        for (int k = 0; k < 4; k++)
        {
            dists[k] = Make<BawlDistributor>("Dist" + k, d => { Add<Animator>(d); Set(d, "ballPrefab", ball); Set(d, "pointOfBall", d.transform); d.transform.position = new Vector3(-2, 1, k); });
            ends[k] = Make<BowlEndPoint>("End" + k, e => { Add<EnigmaSaveLink>(e); Set(e, "idx", k); Set(e, "succesAudioSource", Add<AudioSource>(e)); e.transform.position = new Vector3(1, 0, 1 + k); });
            object way = new BowlWay(); Set(way, "rotatePosition", k); Set(way, "rotateRoomPart", roll); Set(way, "checkPoint", ends[k]); ways[k] = (BowlWay)way;
        }
        var turn = Make<BowlCheckPoint>("Turn", c => { Set(c, "ways", ways); c.transform.position = Vector3.right; });
        anchor = Make<Location>("Anchor", l => { Set(l, "linkedId", "ball"); var a = Add<BowlAnchor>(l); Set(a, "target", turn); On(l, "onPlacedEvent", a.OnBowlPlaced); });
        Make<RotativeBallsManager>("Balls", m =>
        {
            (rails = Add<MeshRenderer>(m)).sharedMaterials = Mats(5);
            Set(m, "railsRend", rails); Set(m, "distributor", dists);
            for (int k = 0; k < 4; k++) Set(m, "endPoint_" + (k + 1), ends[k]);
            On(m, "onSuccesEvent", () => solved++);
        });
        Frames(1);
    }

    Bowl Drop()
    {
        var bowl = Object.FindObjectOfType<Bowl>();
        Assert.True(anchor.DropPlaceableOnLocation(bowl.GetComponent<Placeable>()));
        return bowl;
    }

    // Each ball given (at its distributor's point) is placed on the anchor and rolls to the end point its Roll opens; four solve it.
    [Fact]
    public void FourBallsRolledToTheirEndPointsSolveTheTrack()
    {
        Track();
        for (int k = 0; k < 4; k++)
        {
            Assert.Equal("give", dists[k].GetComponent<Animator>().currentState);
            Assert.True(Vector3.Distance(Object.FindObjectOfType<Bowl>().transform.position, dists[k].transform.position) < 1e-3f);
            roll.SetToPosition(k);
            Drop(); Frames(30);
            Assert.True(ends[k].isFinished);
            if (k == 0) Assert.Equal(new[] { 0f, 0f, 0f, 1f, 0f }, System.Array.ConvertAll(rails.materials, m => m.GetColor("_EmissionColor").a));
        }
        Assert.Equal(1, solved);
        Assert.Null(Object.FindObjectOfType<Bowl>());
        Assert.All(SaveManager.getInstance.enigmasStates, s => Assert.True(s.finish));
        Assert.Null(Host.lastException);
    }

    // A closed way holds the ball (stop clip once) until the Roll opens it; a filled end point sends it back; the old BowlRoute still rolls.
    [Fact]
    public void ClosedWayHoldsTheBallAndAFilledEndPointSendsItBack()
    {
        Track();
        var old = new GameObject("OldBall").transform; old.position = Vector3.forward * 9;
        Make<BowlRoute>("Route", r => { Set(r, "routeTransforms", new BowlCheckPoint[] { ends[3] }); Set(r, "bowlSpeed", 10f); Set(r, "bowlTransform", old); });
        roll.SetToPosition(5);
        var bowl = Drop(); Frames(20);
        Assert.True(Vector3.Distance(bowl.transform.position, Vector3.right) <= 0.1f);
        Assert.Single(bowl.GetComponent<AudioSource>().playedOneShots);
        roll.SetToPosition(0); Frames(20);
        Assert.True(ends[0].isFinished);
        Drop(); Frames(30);
        Assert.Equal(2, dists[1].GetComponent<Animator>().playedStates.Count);
        Assert.Empty(dists[2].GetComponent<Animator>().playedStates);
        Assert.Equal(0, solved);
        Assert.True(Vector3.Distance(old.position, ends[3].getPosition) <= 0.1f);
    }

    // Light course: three socles (a Location each) holding candles, or left empty.
    LightLabyrinthe Course(bool[] filled, out Placeable[] candles)
    {
        var socles = new LightSocle[3]; var c = candles = new Placeable[3];
        for (int i = 0; i < 3; i++)
        {
            socles[i] = Make<LightSocle>("Socle" + i, s => { Add<AudioSource>(s); Set(Add<Location>(s), "linkedId", "candle"); });
            c[i] = Make<Placeable>("Candle" + i, p => { Set(p, "id", "candle"); Add<MeshRenderer>(p).sharedMaterials = Mats(2); });
            if (filled[i]) socles[i].GetComponent<Location>().DropPlaceableOnLocation(c[i]);
        }
        var run = Make<LightLabyrinthe>("Course", l =>
        {
            Set(l, "lightsParcourt", socles); Set(l, "timeForNextLight", 1f); Set(l, "lightCountForNextTimeStep", new[] { 1 });
            Set(l, "timeSubstractStep", 0.5f); On(l, "onSuccesEvent", () => solved++);
        });
        Frames(1);
        run.StartLightsParcours();
        return run;
    }
    static bool Lit(Placeable p) => p.GetComponent<Renderer>().materials[1].GetColor("_EmissionColor").r > 1f;

    // Each socle lights in turn (faster after the first step) and goes off again; the last one succeeds, and again on a retry.
    [Fact]
    public void LightCourseLightsEachSocleInTurnAndSucceeds()
    {
        var run = Course(new[] { true, true, true }, out var c);
        Frames(6, 0.05f);   // 0.3 s
        Assert.True(Lit(c[0]) && !Lit(c[1]));
        Assert.False(c[0].GetComponentInParent<Location>().isInterractable);
        Frames(8, 0.05f);   // 0.7 s: the delay dropped to 0.5 s
        Assert.True(Lit(c[1]) && !Lit(c[2]));
        Frames(10, 0.05f);  // 1.2 s
        Assert.True(!Lit(c[0]) && Lit(c[2]));
        Assert.True(c[0].GetComponentInParent<Location>().isInterractable);
        Assert.Equal(0, solved);
        Frames(10, 0.05f);  // 1.7 s
        Assert.Equal(1, solved);
        run.StartLightsParcours();           // a retry keeps the same pace
        Frames(14, 0.05f);
        Assert.True(Lit(c[1]));
        Frames(20, 0.05f);
        Assert.Equal(2, solved);
    }

    // An empty socle stops the course (its sound still plays); nothing after it lights, no success.
    [Fact]
    public void EmptySocleStopsTheLightCourse()
    {
        Course(new[] { true, false, true }, out var c);
        Frames(40, 0.05f);
        Assert.True(Object.FindObjectsOfType<LightSocle>()[1].GetComponent<AudioSource>().isPlaying);
        Assert.False(Lit(c[2]));
        Assert.Equal(0, solved);
    }

    // Lifts: nine columns of one lift and one light each, the player (its motor off) at level 0.
    LiftLightsManager lights; LiftColumn[] cols = new LiftColumn[9]; Transform player;
    static LiftDifficulty Level(int decoys, int white)
    {
        var d = ScriptableObject.CreateInstance<LiftDifficulty>();
        d.timeWhileLightsOff = 0.12f; d.timeBeforeLiftUp = 0.22f; d.numberOfWhiteLights = white;
        d.mentis = new Mentis[decoys];
        for (int i = 0; i < decoys; i++) d.mentis[i] = new Mentis { lightsCount = 2, lightsTime = 0.12f };
        return d;
    }
    void Lifts()
    {
        Random.InitState(3);
        player = Make<PlayerMotor>("Player", m => m.enabled = false).transform;
        player.position = Vector3.up;
        var doll = new GameObject("DollLift").transform; doll.position = new Vector3(0, 0.94f, 0);
        var mgr = Make<LiftsManager>("Lifts", m => { Add<Animator>(m); Add<AudioSource>(m); Set(m, "elevatorSpeed", 0.42f); Set(m, "dollLiftParent", doll); Set(m, "liftColumn", cols); });
        for (int i = 0; i < 9; i++)
        {
            var lift = Make<Lift>("Lift" + i, l => Add<AudioRandomiser>(l));
            cols[i] = Make<LiftColumn>("Column" + i, c => { Set(c, "lifts", new[] { lift }); new GameObject("Light").AddComponent<Light>().transform.SetParent(c.transform); }, mgr.transform);
            cols[i].GetComponentInChildren<Light>().transform.position = new Vector3(i, 2, 0);
        }
        lights = Add<LiftLightsManager>(mgr);
        Set(lights, "liftDifficulties", new[] { Level(1, 3), Level(0, 5) });
    }
    int White() => System.Array.FindAll(cols, c => c.GetComponentInChildren<Light>().color == Color.white).Length;
    static float Y(LiftColumn c) => Get<Lift[]>(c, "lifts")[0].transform.localPosition.y;

    // Lights off, a decoy pattern, the white pattern; white columns lift and the player's new level picks the difficulty.
    [Fact]
    public void WhitePatternLiftsItsColumnsAndTheLevelPicksTheDifficulty()
    {
        Lifts();
        Frames(6, 0.05f);
        Assert.Equal(2, White());
        Assert.True(cols[0].GetComponentInChildren<Light>().enabled);
        Frames(3, 0.05f);
        Assert.Equal(3, White());
        var up = System.Array.FindAll(cols, c => c.GetComponentInChildren<Light>().color == Color.white);
        Frames(11, 0.05f);
        Assert.All(cols, c => Assert.Equal(System.Array.IndexOf(up, c) >= 0 ? 3.5f : 0f, Y(c), 3));
        player.position = new Vector3(0, 4.5f, 0);
        Frames(4, 0.05f);
        Assert.Equal(1, lights.currentPlayerLevel);
        Assert.Equal(5, White());
        Assert.Null(Host.lastException);
    }

    // The player reaching level 7 ends the puzzle: the lights go off and stay off.
    [Fact]
    public void LevelSevenEndsTheLifts()
    {
        Lifts();
        Frames(10, 0.05f);
        player.position = new Vector3(0, 7 * 3.5f + 1, 0);
        Frames(11, 0.05f);
        Assert.Equal(7, lights.currentPlayerLevel);
        Frames(20, 0.05f);
        Assert.All(cols, c => Assert.False(c.GetComponentInChildren<Light>().enabled));
        Assert.Equal(3, White());
    }
}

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
        var ball = Make<Placeable>("Ball", b => { Set(b, "id", "ball"); Add<AudioSource>(b); Set(Add<Bowl>(b), "speed", 10f); Set(b.GetComponent<Bowl>(), "stopClip", new AudioClip()); });
        Host.MakePrefab(ball.gameObject);
        roll = Make<Roll>("Roll");
        var ways = new BowlWay[4];
        for (int k = 0; k < 4; k++)
        {
            dists[k] = Make<BawlDistributor>("Dist" + k, d => { Add<Animator>(d); Set(d, "ballPrefab", ball); Set(d, "pointOfBall", d.transform); });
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

    // Job 27: each ball given is placed on the anchor and rolls to the end point its Roll opens; four solve it.
    [Fact]
    public void FourBallsRolledToTheirEndPointsSolveTheTrack()
    {
        Track();
        for (int k = 0; k < 4; k++)
        {
            Assert.Equal("give", dists[k].GetComponent<Animator>().currentState);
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

    // Job 27: a closed way holds the ball (stop clip once) until the Roll opens it; a filled end point sends the ball back.
    [Fact]
    public void ClosedWayHoldsTheBallAndAFilledEndPointSendsItBack()
    {
        Track();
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
    }
}

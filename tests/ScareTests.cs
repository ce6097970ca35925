using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Random = UnityEngine.Random;

public class ScareTests : HauntScene
{
    static Renderer heat;

    // The doll's prefab, spawn points and scare camera; the player's camera has zoom and distortion.
    static SpawningDoll Doll(Vector3 player, params (float z, string anim)[] points)
    {
        Player(player, cam => { heat = Drawn(Make<Distortion>("Heat", null, cam.transform).gameObject); cam.AddComponent<PlayerCameraZoom>(); });
        var jump = Make<Animator>("JumpCam", a => a.gameObject.AddComponent<AudioSource>());
        jump.gameObject.SetActive(false);
        var link = Make<EnigmaSaveLink>("DollSave");
        _ = SaveManager.getInstance; // the scene's save manager lists the link
        var list = Make<SpawnList>("Spawns", l =>
        {
            Set(l, "spawnPointSelectionType", SpawnList.SpawnPointSelectionType.Random);
            foreach (var p in points) Make<SpawnPoint>("Point", s => { s.transform.localPosition = new Vector3(0, 0, p.z); Set(s, "animationId", p.anim); }, l.transform);
        });
        return Make<SpawningDoll>("Doll", d =>
        {
            d.gameObject.AddComponent<Animator>();
            var fear = d.gameObject.AddComponent<FearEvent>();
            Set(fear, "timeOnRaycastForEvent", 5f);
            Set(d, ("fearEvent", fear), ("spawnList", list), ("jumpScareCamera", jump), ("saveLink", link));
            Make<Visible>("Body", null, d.transform);
            Make<FollowHeadScript>("Head", h => Set(h, "head", h.transform), d.transform);
            Make<IntensiveSound>("Breath", s => s.gameObject.AddComponent<AudioSource>(), d.transform);
        });
    }

    static void Seen(SpawningDoll d, bool seen) => d.GetComponentInChildren<Visible>().SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible");
    static void Gaze(FearEvent f, int frames, float distance = 1f) { for (int i = 0; i < frames; i++) { f.OnRaycast(distance); Frames(1); } }
    static float Heat => heat.material.GetFloat("_HeatDistortion");

    // Unseen it takes a free point; near, distortion and breath rise; 0.5 s of gaze makes it rush and scare.
    [Fact]
    public void DollRushesAfterHalfASecondOfGaze()
    {
        Random.InitState(1);
        var doll = Doll(new Vector3(0, 0, 20), (-3, ""), (-4, ""));
        Frames(1);
        Vector3 spot = doll.transform.position;
        Assert.True(spot.z == -3 || spot.z == -4);
        Seen(doll, true);
        GameManager.getInstance.getPlayerMotor.transform.position = Vector3.zero;
        Frames(10);
        Assert.Equal(spot, doll.transform.position);
        Assert.Equal(0.04f, Heat, 3);
        var breath = doll.GetComponentInChildren<AudioSource>();
        Assert.True(breath.isPlaying && Mathf.Abs(breath.volume - 0.08f) < 1e-3f);
        var jump = Get<Animator>(doll, "jumpScareCamera");
        Gaze(doll.GetComponent<FearEvent>(), 30);
        // Unseen mid-rush (its renderer blinks), it keeps rushing, a step a frame, and takes no spawn point.
        var cam = GameManager.getInstance.getPlayerMotor.GetComponentInChildren<PlayerCameraZoom>().transform;
        float away = Vector3.Distance(cam.position, doll.transform.position);
        Seen(doll, false);
        Gaze(doll.GetComponent<FearEvent>(), 1);
        Assert.Equal(away - 0.2f, Vector3.Distance(cam.position, doll.transform.position), 3);
        Gaze(doll.GetComponent<FearEvent>(), 19);
        Assert.False(Shown(doll));
        Assert.True(Shown(jump) && jump.IsTriggerSet("jumpScare") && jump.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0f, Heat);
        Assert.Contains(SaveManager.getInstance.enigmasStates, e => e.name == "DollSave" && e.finish);
        Assert.Null(Host.lastException);
    }

    // It moves once per unseen spell, never to its own point nor one faced; a short gaze leaves it be.
    [Fact]
    public void DollMovesOnlyToAnotherFreePoint()
    {
        var doll = Doll(Vector3.zero, (-3, "crawl"), (3, "sit"));
        var player = GameManager.getInstance.getPlayerMotor.transform;
        Frames(1);
        Assert.True(doll.GetComponentInChildren<AudioSource>().isPlaying); // near from the start: the breath plays
        Seen(doll, true); Frames(1);
        Seen(doll, false); Frames(1);
        Assert.Equal(-3f, doll.transform.position.z);
        player.rotation = Quaternion.Euler(0, 180, 0);
        Frames(1);
        Assert.Equal(3f, doll.transform.position.z);
        Assert.Equal("sit", doll.GetComponent<Animator>().currentState);
        Seen(doll, true);
        Gaze(doll.GetComponent<FearEvent>(), 20);
        Frames(5);
        Assert.True(Shown(doll));
    }

    // An unbroken, near gaze on the painting, then its delay once the gaze has left, closes its eyes once.
    [Fact]
    public void HeldGazeClosesTheEyes()
    {
        int closed = 0;
        var eyes = Make<ScaryEyes>("Eyes", e => { Set(e, "eyes", new[] { Drawn(e.gameObject) }); On(e, "onClosedEvent", () => closed++); });
        var fear = Make<FearEvent>("Painting", f => Set(f, ("timeOnRaycastForEvent", 0.1f), ("timeAfterOnRaycast", 0.1f), ("haveMinimumDistance", true)));
        On(fear, "onRaycastedEvent", eyes.CloseEyes);
        Gaze(fear, 10, 5f);
        Gaze(fear, 3); Frames(1); Gaze(fear, 3);
        Frames(10);
        Gaze(fear, 20);
        Assert.Equal(0f, eyes.GetComponent<Renderer>().material.GetFloat("_EyesClose"));
        Frames(40);
        Assert.Equal(1f, eyes.GetComponent<Renderer>().material.GetFloat("_EyesClose"), 1);
        Assert.Equal(1, closed);
    }

    // ScaryDrawer, RandomActivation, RandomEvent and OnTimeCaller act by their chance and time.
    [Fact]
    public void ChanceAndTimedScares()
    {
        Random.InitState(5);
        Player(new Vector3(0, 0, -5));
        var drawer = Make<ScaryDrawer>("Drawer", d => { d.gameObject.AddComponent<Interractable>(); d.gameObject.AddComponent<Simple2PointsAnimation>(); Set(d, "probability", 1f); });
        int fired = 0, events = 0, calls = 0;
        var once = Make<RandomActivation>("Once", r => Set(r, ("probability", 1f), ("minimumCallBeforeStart", 1), ("disableCondition", RandomActivation.DisableCondition.DisableAfterCall)));
        On(once, "eventsToCall", () => fired++);
        On(Make<RandomEvent>("Event", r => Set(r, ("probabilityToAppear", 1f), ("tryEvery", 0.5f))), "onRandomEvent", () => events++);
        var timer = Make<OnTimeCaller>("Timer", t => { Set(t, ("timeBeforeCall", 0.5f), ("destroyAfterUse", true)); On(t, "onTimeEvent", () => calls++); });
        Frames(20);
        Assert.Equal((0, 0), (events, calls));
        drawer.SendMessage("OnBecameInvisible");
        drawer.GetComponent<Interractable>().onInterraction.Invoke();
        drawer.SendMessage("OnBecameVisible"); // too far to try
        Assert.True(drawer.started);
        drawer.SendMessage("OnBecameInvisible");
        Assert.False(drawer.started);
        for (int i = 0; i < 3; i++) once.TryToCall();
        Frames(10);
        Assert.Equal((1, 1, 1), (fired, events, calls));
        Frames(100);
        Assert.False(drawer.GetComponent<Simple2PointsAnimation>().isOnZeroPosition);
        Assert.True(events >= 4 && calls == 1 && timer == null);
    }

    static SpawningSound SoundPrefab()
    {
        var go = new GameObject("Sound");
        Host.MakePrefab(go);
        return go.AddComponent<SpawningSound>();
    }

    // A thrown object sounds on its first landing only; voices spawn near the player only.
    [Fact]
    public void ThrownObjectsAndVoicesSound()
    {
        Random.InitState(2);
        Player(Vector3.zero);
        var data = ScriptableObject.CreateInstance<SoundData>();
        data.clips = new[] { new AudioClip() };
        int landed = 0;
        var vase = Make<ObjectProject>("Vase", o => Set(o, ("direction", Vector3.up * 2), ("force", 3f), ("prefab", SoundPrefab()), ("blockSoundData", data)));
        On(vase, "onCollideEvent", () => landed++);
        var body = vase.gameObject.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;
        vase.Projection();
        Frames(1);
        Assert.Equal((false, new Vector3(0, 3, 0)), (body.isKinematic, body.velocity));
        vase.SendMessage("OnCollisionEnter", new Collision());
        vase.SendMessage("OnCollisionEnter", new Collision());
        Assert.Equal((1, true), (landed, body.useGravity));
        Assert.Equal(data.clips, Assert.Single(Object.FindObjectsOfType<SpawningSound>()).GetComponent<AudioSource>().playedOneShots);

        VoicesSpawner Voices(float x) => Make<VoicesSpawner>("Voices", v =>
        {
            v.transform.position = new Vector3(x, 0, 1);
            Set(v, ("prefab", SoundPrefab()), ("soundDatas", data), ("forceRange", 10f), ("forceCurve", Line));
        });
        VoicesSpawner near = Voices(0), far = Voices(50); // the force falls to 0 at 10 units
        Frames(30, 0.1f);
        Assert.True(near.transform.childCount >= 2);
        Assert.Equal(0, far.transform.childCount);
    }

    // OnlyPlayerTrigger's colliders become triggers on its layer (not its children's) and relay enter/stay/exit.
    [Fact]
    public void OnlyPlayerTriggerRelays()
    {
        var other = new GameObject("Player").AddComponent<SphereCollider>();
        string seen = "";
        var only = Make<OnlyPlayerTrigger>("Only", t =>
        {
            t.gameObject.AddComponent<BoxCollider>();
            new GameObject("Lamp").transform.SetParent(t.transform);
            foreach (var e in new[] { "Enter", "Stay", "Exit" }) On(t, "onTrigger" + e, () => seen += e[0]);
        });
        Frames(1);
        Assert.All(only.GetComponents<Collider>(), c => Assert.True(c.isTrigger));
        Assert.Equal((12, 0), (only.gameObject.layer, only.transform.GetChild(0).gameObject.layer));
        foreach (var m in new[] { "Enter", "Stay", "Stay", "Exit" }) only.SendMessage("OnTrigger" + m, other);
        Assert.Equal("ESSE", seen);
    }

    // DontLookMe, FollowHeadScript, FollowingEyesPaint and AI_Ghost follow the player.
    [Fact]
    public void WatchersFollowThePlayer()
    {
        var player = Player(Vector3.zero).transform;
        var dont = Make<DontLookMe>("Dont", d => d.transform.position = new Vector3(0, 0, 5));
        var head = Make<FollowHeadScript>("Head", h => { h.transform.position = new Vector3(0, 0, 5); Set(h, ("head", h.transform), ("follow", true), ("freeMovement", true)); });
        var paint = Drawn(Make<FollowingEyesPaint>("Paint", p => p.transform.position = new Vector3(-1, 0, 5)).gameObject);
        var warp = new GameObject("Warp").transform;
        var ghost = Make<AI_Ghost>("Ghost", g =>
        {
            g.transform.position = new Vector3(0, 0, 10);
            warp.SetParent(g.transform, false);
            Set(g, ("player", player), ("isFollowPlayer", true), ("curve", Line), ("distortionTransform", warp));
        });
        Frames(1);
        Assert.True(dont.isViewed);
        Assert.Equal(0.08f, paint.material.GetFloat("_EyesX"), 4);
        Assert.Equal(player.position, ghost.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(180f, warp.eulerAngles.y, 1);
        player.rotation = Quaternion.Euler(0, 180, 0);
        Frames(1);
        Assert.False(dont.isViewed);
        Assert.Equal(180f, head.transform.eulerAngles.y, 1);
    }
}

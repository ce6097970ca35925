/*
 * Tests the life timer: a TimeManager whose count drops each frame, while ClockHand, Pendule,
 * ClockSound and Bell follow the current time. Frames(n, dt) advances n frames of dt seconds each:
 * for example, 4 × 0.3 turns 30 into 28.8. The tests then check the remaining time, transforms and
 * recorded one-shot clips. SetLifeTime and the held T key raise the time again at backTimeSpeed
 * units a second. After a rewind, the timer's own AudioSource switches from a looping clip to a
 * stop clip.
 */
using System;
using UnityEngine;
using Xunit;

public class TimerTests : PlayTest
{
    /// <summary>
    /// A fresh named clip, so that played clips can be compared by identity.
    /// </summary>
    static AudioClip Clip(string n) => new AudioClip { name = n };

    // A life timer of `start` units (scaleTime 1).
    static TimeManager Timer(float start, Action<TimeManager> more = null) => Make<TimeManager>("TimeManager", t =>
    {
        Set(t, "startTimeFromNewGame", start);
        Set(t, "scaleTime", 1f);
        // The timer gets its own AudioSource, which the rewind test reads for clip and loop state.
        Set(t, "source", t.gameObject.AddComponent<AudioSource>());
        more?.Invoke(t);
    });

    // ClockHand, Pendule and ClockSound follow the time.
    [Fact]
    public void ClockHandTurnsWithTimeManagersTime()
    {
        var time = Timer(30f);
        var line = AnimationCurve.Linear(0, 0, 1, 1);
        var data = ScriptableObject.CreateInstance<ClockHandData>();
        Set(data, "niddleCurve", line);
        Set(data, "rotateOnXaxis", ClockHand.rotateAxis.Z);
        var hand = Make<ClockHand>("Hand", h => Set(h, "data", data));
        AudioClip tik = Clip("tik"), tok = Clip("tok");
        var pendule = Make<Pendule>("Pendule", p =>
        {
            p.transform.localEulerAngles = new Vector3(0, 90, 0);
            Set(p, "penduleCurve", line);
            Set(p, "penduleAudioSource", p.gameObject.AddComponent<AudioSource>());
            Set(p, "snd_tik", tik); Set(p, "snd_tak", tok);
        });
        var sound = Make<ClockSound>("ClockSound", c =>
        {
            c.gameObject.AddComponent<AudioSource>();
            Set(c, "audioTik", tik); Set(c, "audioTok", tok);
        });

        Frames(4, 0.3f);            // 30 -> 28.8 at the player's speed 1
        time.currentTimeScale = 0f; // the player stands still: the clocks hold
        // This extra frame at scale 0 must leave every value exactly as it was after the fourth
        // frame.
        Frames(1);

        Assert.Equal(28.8f, time.getCurrentTime, 3);
        // 28.8 units × 6 degrees gives 172.8 degrees around Z.
        Assert.Equal(28.8f * 6f, hand.transform.localEulerAngles.z, 1); // 60 units a turn
        var swing = pendule.transform.localEulerAngles;
        // The fraction 0.8 of 28.8, mapped linearly onto -6..6, gives -6 + 0.8 × 12 = 3.6 around
        // X.
        Assert.Equal((3.6f, 90f), ((float)Math.Round(swing.x, 1), (float)Math.Round(swing.y, 1))); // 0.8 of -6..6; y kept
        // The recorded one-shots keep their order, so the pendulum must have played tik before
        // tok.
        Assert.Equal(new[] { tik, tok }, pendule.GetComponent<AudioSource>().playedOneShots);
        var source = sound.GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.clip == tok); // one unit gone: the first of the pair
        Assert.Null(Host.lastException);
    }

    // The countdown follows the player's speed only in its own mode.
    [Fact]
    public void CountdownFollowsPlayerSpeedByMode()
    {
        var time = Timer(100f);
        Frames(1, 1f);
        Assert.Equal(99f, time.getCurrentTime, 3);
        time.currentTimeScale = 2f; // as PlayerMotor writes it
        // At scale 2, one second removes two units: 99 becomes 97.
        Frames(1, 1f);
        Assert.Equal(97f, time.getCurrentTime, 3);
        time.currentTimeScale = 0f;
        Frames(1, 1f);
        Assert.Equal(97f, time.getCurrentTime, 3);

        // In TimeNormal the count drops by plain delta time, so 97 becomes 96 whatever the scale.
        time.SetDecountMode(TimeManager.TimerMode.TimeNormal);
        time.currentTimeScale = 3f; // ignored
        Frames(1, 1f);
        Assert.Equal(96f, time.getCurrentTime, 3);

        // TimeStoped freezes the count even though a full second passes.
        time.SetDecountMode(TimeManager.TimerMode.TimeStoped);
        Frames(1, 1f);
        Assert.Equal(96f, time.getCurrentTime, 3);
    }

    // Bells at the quarters, one a frame; SetLifeTime rewinds (loop, then stop sound).
    [Fact]
    public void BellsRingAtQuartersAndSetLifeTimeRewinds()
    {
        AudioClip once = Clip("once"), twice = Clip("twice"), thrice = Clip("thrice"), loop = Clip("loop"), stop = Clip("stop");
        var time = Timer(100f, t =>
        {
            Set(t, "backTimeSpeed", 100f);
            // The curve is constant at 1, so the rewind runs at a steady 100 units a second.
            Set(t, "backTimeCurve", AnimationCurve.Linear(0, 1, 1, 1));
            Set(t, "backTimeLoopClip", loop); Set(t, "stopClip", stop);
        });
        var bell = Make<Bell>("Bell", b =>
        {
            b.gameObject.AddComponent<AudioSource>();
            Set(b, "bellOnce", once); Set(b, "bellTwice", twice); Set(b, "bellThrid", thrice);
        });
        var bells = bell.GetComponent<AudioSource>().playedOneShots;

        Frames(1, 80f); // 100 -> 20: three quarters passed at once
        // The quarters of 100 are 75, 50 and 25, but only the first bell sounds in the frame that
        // crossed all three.
        Assert.Equal(new[] { once }, bells);
        Frames(2, 0.01f);
        // The two short frames deliver the remaining bells in order, one per frame.
        Assert.Equal(new[] { once, twice, thrice }, bells);

        var source = time.GetComponent<AudioSource>();
        time.SetLifeTime(100f);
        Assert.True(source.isPlaying && source.loop);
        // Half a second at 100 units a second covers only 50 of the 80 units back to 100, so the
        // loop is still playing.
        Frames(5, 0.1f);
        Assert.Same(loop, source.clip);
        Frames(4, 0.1f);
        // At 0.9 s the 80 units are done, with up to one frame's 10 units of overshoot allowed.
        Assert.InRange(time.getCurrentTime, 100f, 110f);
        Assert.Same(stop, source.clip);
        Assert.False(source.loop);
        // Forty seconds bring the count from about 100 to about 60, crossing 75 again, so once
        // rings a fourth time.
        Frames(1, 40f);
        Assert.Equal(new[] { once, twice, thrice, once }, bells);

        Set(time, "recupMode", TimeManager.TimeRecupMode.Added);
        float before = time.getCurrentTime;
        // In Added mode the value is added to the current time: 10 units at 100 a second take
        // exactly the 0.1 s of these two frames.
        time.SetLifeTime(10f);
        Frames(2, 0.05f);
        Assert.Equal(before + 10f, time.getCurrentTime, 2);

        // The rewind's speed follows its curve over the course: x1 at the start, then x1.2 a tenth in.
        Set(time, "backTimeCurve", AnimationCurve.Linear(0, 1, 1, 3));
        before = time.getCurrentTime;
        time.SetLifeTime(100f);
        Frames(1, 0.1f);
        Assert.Equal(before + 10f, time.getCurrentTime, 2);
        Frames(1, 0.1f);
        // The mode is still Added, so the course is 100 units. The first frame gives 100 × 1 × 0.1
        // = 10. At 10/100 = 0.1 the curve reads 1.2, so the second frame adds 12 more, 22 in all.
        Assert.Equal(before + 22f, time.getCurrentTime, 2);
    }

    // The cheat key rewinds the timer, up to its start value.
    [Fact]
    public void CheatKeyRewindsUpToStart()
    {
        Make<PlayerController>("Player");
        var time = Timer(100f, t => Set(t, "backTimeSpeed", 10f));
        Frames(1, 5f);
        Assert.Equal(95f, time.getCurrentTime, 3);
        var t = UnityEngine.InputSystem.Keyboard.current.tKey;
        t.Press();
        // Holding T rewinds at 10 units a second: 0.2 s gives 2 units, so 95 becomes 97.
        Frames(1, 0.2f);
        Assert.Equal(97f, time.getCurrentTime, 3);
        Frames(1, 1f);
        // A full second would add 10 units, but the rewind stops at the start value of 100.
        Assert.Equal(100f, time.getCurrentTime, 3);
        t.Release();
        Frames(1, 1f);
        // After release the normal countdown resumes: 100 becomes 99.
        Assert.Equal(99f, time.getCurrentTime, 3);
    }
}

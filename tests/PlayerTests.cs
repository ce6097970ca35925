/*
 * Checks the player's pausing, walking, looking, footsteps, camera roll and settings widgets by
 * pressing simulated keyboard, mouse and gamepad input and stepping frames. Each test builds the
 * player with MakePlayer, then reads the shared motor and cam. Walked measures how far the body's
 * Rigidbody travels along z over a number of frames, so speeds are checked as distances. Settings
 * widgets are wired by hand to their handlers through onValueChanged, so changing a slider or
 * toggle calls them the way the UI would.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : PlayerScene
{
    static bool Paused => GameManager.getInstance.onPause;
    /// <summary>
    /// A full press and release, with a frame after each, because the pause only happens on
    /// release.
    /// </summary>
    static void MenuClick() { keys.escapeKey.Press(); Frames(1); keys.escapeKey.Release(); Frames(1); }

    float Walked(int frames)
    {
        // The start is read from the Rigidbody, which is what the physics steps move.
        float z = motor.GetComponent<Rigidbody>().position.z;
        Frames(frames);
        return motor.GetComponent<Rigidbody>().position.z - z;
    }

    // Menu pressed then released pauses (cursor, reticle, time, subscribers); again resumes.
    [Fact]
    public void MenuReleasePausesAndAgainResumes()
    {
        MakePlayer();
        var reticle = Make<Reticle>("Reticle", r => Set(r, "reticleImage", r.gameObject.AddComponent<Image>())).GetComponent<Image>();
        var told = new List<bool>();
        // Records each pause notification, so the final check proves there was exactly one pause
        // and one resume.
        GameManager.getInstance.onPauseCalled += p => told.Add(p);
        Make<GameManager>("GameManager 2"); // a second one in the scene destroys itself
        Frames(1);

        keys.escapeKey.Press();
        Frames(2);
        // After two frames held without release, the game is still not paused.
        Assert.False(Paused); // held: not yet
        keys.escapeKey.Release();
        Frames(1);
        Assert.True(Paused);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(0f, Time.timeScale);
        // While paused, the reticle is hidden by turning it fully clear.
        Assert.Equal(Color.clear, reticle.color);

        MenuClick();
        Assert.False(Paused);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Color.white, reticle.color);
        Assert.Equal(new[] { true, false }, told);
        Assert.Null(Host.lastException);
    }

    // While examining, the menu input puts the thing back and does not pause.
    [Fact]
    public void NoPauseWhileExamining()
    {
        MakePlayer();
        var box = Make<Examinable>("Box", e => e.gameObject.AddComponent<SphereCollider>());
        Frames(1);
        var hands = motor.GetComponent<PlayerInteractor>();
        // The examination starts directly, without looking at the box.
        hands.SetObjectToExamine(box);
        MenuClick();
        Assert.False(hands.isOnExamine);
        Assert.False(Paused);
        // Two more frames show that the menu input does not cause a delayed pause.
        Frames(2);
        Assert.False(Paused);
    }

    // Walking, running and crouching move the body at their speeds; world time follows.
    [Fact]
    public void ForwardInputWalksRunsAndCrouches()
    {
        MakePlayer();
        var time = TimeManager.getInstance;
        keys.wKey.Press();
        Frames(2); // lands, then moves from the next physics step
        Assert.Equal(0.2f * 0.2f, Walked(10), 4); // 0.2 m/s for 0.2 s
        Assert.Equal(PlayerMotor.MovementState.ON_WALKING, motor.movementState);
        // World time follows speed times 0.4: walking at 0.2 m/s gives 0.08, running at 8 m/s
        // gives 3.2, crouching at 2 m/s gives 0.8, and standing still gives 0.
        Assert.Equal(0.2f * 0.4f, time.currentTimeScale, 4);

        keys.leftShiftKey.Press();
        Frames(1);
        Assert.Equal(8f * 0.2f, Walked(10), 3);
        Assert.Equal(PlayerMotor.MovementState.ON_RUNNING, motor.movementState);
        Assert.Equal(3.2f, time.currentTimeScale, 4);

        keys.leftCtrlKey.Press();
        Frames(1);
        // Shift is still held, yet the body moves at the crouching 2 m/s, so crouching takes
        // priority over running.
        Assert.Equal(2f * 0.2f, Walked(10), 3);
        Assert.Equal(PlayerMotor.MovementState.ON_CROUCHING, motor.movementState);
        Assert.True(motor.GetComponent<Animator>().GetBool("crouch"));
        Assert.Equal(0.8f, time.currentTimeScale, 4);

        keys.wKey.Release();
        Frames(2);
        // Without input the body stops and has not drifted sideways.
        Assert.Equal(0f, Walked(5));
        Assert.Equal(0f, time.currentTimeScale);
        Assert.Equal(0f, motor.transform.position.x, 4);
        Assert.Null(Host.lastException);
    }

    // Look input turns and pitches by the sensitivities, inverted when set, pitch clamped.
    [Fact]
    public void LookTurnsBodyAndPitchesCamera()
    {
        MakePlayer();
        Frames(1);
        Look(new Vector2(4f, 0f), 5); // 4 * 25 * 0.02 = 2 degrees a frame
        Assert.Equal(10f, Yaw, 2);
        Gamepad.current.rightStick.Set(new Vector2(0.5f, 0f)); // 0.5 * 100 * 0.02
        Frames(2);
        Gamepad.current.rightStick.Set(Vector2.zero);
        // Two frames at 1 degree each add 2 degrees to the earlier 10.
        Assert.Equal(12f, Yaw, 2);

        Look(new Vector2(0f, 5f), 3); // mouse up: 5 * 20 * 0.02 = 2 degrees up a frame
        // Three frames at 2 degrees each give 6 degrees upward, which is a negative pitch.
        Assert.Equal(-6f, Pitch, 2);
        Settings.getInstance.getInvertYAxe = true;
        Look(new Vector2(0f, 5f), 2);
        // Inverted, two frames turn down 4 degrees, from -6 to -2.
        Assert.Equal(-2f, Pitch, 2);
        // Each frame asks for 200 degrees downward; the clamp stops the camera looking straight
        // down, and the yaw is unchanged.
        Look(new Vector2(0f, 500f), 3);
        Assert.Equal(-1f, cam.transform.forward.y, 3);
        Assert.Equal(12f, Yaw, 2);
    }

    // A step event plays the ground material's clip by state and speed; unknown: none.
    [Fact]
    public void FootstepsPlayByGroundMaterial()
    {
        AudioClip walk = new AudioClip { name = "walk" }, run = new AudioClip { name = "run" }, rock = new AudioClip { name = "rock" };
        var wood = new PhysicMaterial { name = "Wood" };
        Make<StepSounds>("Steps", s =>
        {
            Set(s, "stepVolume", 1f);
            Set(s, "stepSounds", new[] { Steps(new PhysicMaterial { name = "Rock" }, rock, rock), Steps(wood, walk, run) });
        });
        MakePlayer(wood);
        var source = motor.GetComponent<AudioSource>();
        keys.wKey.Press();
        Frames(3);
        // The message calls PlayWalkingSound on the player, the same call a walking animation
        // event would make.
        motor.SendMessage("PlayWalkingSound");
        Assert.Same(walk, source.clip);
        Assert.True(source.isPlaying);
        // The walking volume is the walking speed over the running speed, 0.2 / 8; running plays
        // at full volume.
        Assert.Equal(0.2f / 8f, source.volume, 4);

        keys.leftShiftKey.Press();
        Frames(2);
        motor.SendMessage("PlayWalkingSound");
        Assert.Same(run, source.clip);
        Assert.Equal(1f, source.volume, 4);

        // The ground gets a material that no step data names, so the next step event should play
        // nothing; Stop clears the earlier clip so isPlaying shows only the new result.
        Object.FindObjectOfType<SphereCollider>().material = new PhysicMaterial { name = "Grass" };
        source.Stop();
        Frames(1);
        motor.SendMessage("PlayWalkingSound");
        Assert.False(source.isPlaying);
    }

    /// <summary>
    /// Pairs a ground material with one walking clip and one running clip.
    /// </summary>
    static StepSoundDataV2 Steps(PhysicMaterial ground, AudioClip walk, AudioClip run)
    {
        var d = ScriptableObject.CreateInstance<StepSoundDataV2>();
        d.physicalMaterial = ground;
        d.soundDataWalking = ScriptableObject.CreateInstance<SoundData>();
        d.soundDataWalking.clips = new[] { walk };
        d.soundDataRunning = ScriptableObject.CreateInstance<SoundData>();
        d.soundDataRunning.clips = new[] { run };
        return d;
    }

    // A ZCameraModifier zone rolls the camera the more, the nearer its centre.
    [Fact]
    public void ZCameraModifierRollsTheCamera()
    {
        MakePlayer();
        var zone = Make<ZCameraModifier>("Roll", z =>
        {
            // The player stands 1 m from the centre of a 2 m zone: (1 - 1/2) / 4 of a turn is
            // 0.125 × 360 = 45 degrees.
            z.GetComponent<SphereCollider>().radius = 2f;
            z.transform.position = new Vector3(0f, 0f, 1f);
        });
        Frames(1);
        // The trigger message is sent by hand with the player's collider.
        zone.SendMessage("OnTriggerStay", motor.GetComponent<Collider>());
        Frames(1);
        Assert.Equal(45f, cam.transform.localEulerAngles.z, 2); // (1 - 1/2) / 4 turn
    }

    // A sensitivity slider's change makes looking faster or slower.
    [Fact]
    public void SensitivitySliderChangesLookSpeed()
    {
        MakePlayer();
        var slider = Make<ControlSensitivitySliders>("MouseX", s =>
        {
            var sl = s.gameObject.AddComponent<Slider>();
            sl.maxValue = 100f;
            sl.onValueChanged.AddListener(_ => s.MouseXSensitivity());
            Set(s, "valueText", s.gameObject.AddComponent<TextMeshProUGUI>());
        }).GetComponent<Slider>();
        Frames(1);
        Look(new Vector2(4f, 0f));
        // At the default mouse sensitivity of 25, 4 × 25 × 0.02 gives 2 degrees.
        Assert.Equal(2f, Yaw, 2);
        slider.value = 50f;
        Look(new Vector2(4f, 0f));
        // The slider value becomes the sensitivity: 4 × 50 × 0.02 adds 4 degrees, giving 6.
        Assert.Equal(6f, Yaw, 2);
        slider.value = 12.5f;
        Look(new Vector2(4f, 0f));
        // At 12.5, 4 × 12.5 × 0.02 adds 1 degree, giving 7.
        Assert.Equal(7f, Yaw, 2);
    }

    // With SwayingToggle off the camera stays still while walking; on, it sways.
    [Fact]
    public void SwayingToggleSwitchesCameraSway()
    {
        MakePlayer();
        var toggle = Make<SwayingToggle>("Swaying", s =>
        {
            s.gameObject.AddComponent<Toggle>().onValueChanged.AddListener(_ => s.SwayingCheck());
            Set(s, "textMeshPro", s.gameObject.AddComponent<TextMeshProUGUI>());
        }).GetComponent<Toggle>();
        Frames(1);
        // Turning sway off before walking means the camera must not move on any of the 20 frames.
        toggle.isOn = false;
        keys.wKey.Press();
        var rest = cam.transform.localPosition;
        for (int i = 0; i < 20; i++)
        {
            Frames(1);
            Assert.Equal(rest, cam.transform.localPosition);
        }
        toggle.isOn = true;
        Frames(10);
        // With sway on, the camera moves slightly, by less than 1 cm over ten frames.
        Assert.InRange(Vector3.Distance(rest, cam.transform.localPosition), 0.0001f, 0.01f);
    }
}

/*
 * Exercises the player's feedback components in a built scene: gamepad rumble sources and the
 * vibrations toggle, mouse-held zoom, the distortion material and camera shut-off, screen fades,
 * and the life timer that ends in death. Each test builds its objects with Make and Set, steps the
 * scene with Frames and reads results straight from the current gamepad motors, camera, materials,
 * image colours and player prefs. Motors and Constant are shared so rumble asserts compare both
 * motor speeds at once against the constant asset's 0.25 and 0.5. Most tests step one frame before
 * their first call.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using TMPro;
using Xunit;

public class CameraAndRumbleTests : PlayerScene
{
    /// <summary>
    /// Reads Gamepad.current on every access, so each assert sees the speeds of that moment, in
    /// (low, high) order.
    /// </summary>
    static (float, float) Motors => (Gamepad.current.lowFrequencyMotorSpeed, Gamepad.current.highFrequencyMotorSpeed);

    /// <summary>
    /// Builds a fresh asset on each call, so every CallConstantRumble gets its own: 0.25 low, 0.5
    /// high, for 0.5 s, which is 25 frames at the step implied by "15 frames = 0.3 s" below.
    /// </summary>
    static ConstantRumbleAdjustment Constant()
    {
        var c = ScriptableObject.CreateInstance<ConstantRumbleAdjustment>();
        c.lowFrequency = 0.25f;
        c.highFrequency = 0.5f;
        c.totalDuration = 0.5f;
        return c;
    }

    /// <summary>
    /// Makes the component, then deactivates its GameObject, so the death sequence can be checked
    /// for showing it again.
    /// </summary>
    static T Hidden<T>(string name) where T : Component
    {
        var c = Make<T>(name);
        c.gameObject.SetActive(false);
        return c;
    }

    // RumbleCall, RumbleManager and RumbleTrigger (Player only) run the motors, then stop.
    [Fact]
    public void RumblesRunTheMotorsForTheirDuration()
    {
        MakePlayer();
        var call = Make<RumbleCall>("Call");
        var linear = ScriptableObject.CreateInstance<LinearRumbleAdjustment>();
        (linear.lowFrequencyStart, linear.lowFrequencyEnd, linear.highFrequencyStart, linear.highFrequencyEnd, linear.totalDuration) = (0f, 1f, 1f, 0f, 1f);
        // The linear asset runs low from 0 to 1 and high from 1 to 0 over 1 s, so halfway both
        // motors sit at 0.5.
        var zone = Make<RumbleManager>("Zone", m => Set(m, "linearRumble", linear));
        var trigger = Make<RumbleTrigger>("Trigger", t =>
        {
            Set(t, "pulse", true);
            Set(t, "lowFrequencyStart", 0.5f);
            Set(t, "highFrequencyStart", 0.75f);
            Set(t, "pulseInterval", 0.2f);
            Set(t, "totalDuration", 1f);
        });
        var body = motor.GetComponent<Collider>();
        Frames(1);

        call.CallConstantRumble(Constant());
        Assert.Equal((0.25f, 0.5f), Motors);
        // 20 frames is 0.4 s, still inside the 0.5 s duration; five more reach 0.5 s and both
        // motors drop to zero.
        Frames(20);
        Assert.Equal((0.25f, 0.5f), Motors);
        Frames(5);
        Assert.Equal((0f, 0f), Motors);

        // The player's own collider is handed straight to OnTriggerEnter; 25 frames in, both
        // speeds are near 0.5 to two decimals, and 51 frames in all pass the 1 s end.
        zone.SendMessage("OnTriggerEnter", body);
        Frames(25);
        Assert.Equal(0.5f, Motors.Item1, 2);
        Assert.Equal(0.5f, Motors.Item2, 2);
        Frames(26);
        Assert.Equal((0f, 0f), Motors);

        // The trigger pulses 0.5 low and 0.75 high in 0.2 s intervals for 1 s; a collider that is
        // not the player's leaves the motors still.
        trigger.SendMessage("OnTriggerEnter", Make<SphereCollider>("Ball")); // not the player
        Assert.Equal((0f, 0f), Motors);
        // Player entry starts the first on interval within the same call, before any frame.
        trigger.SendMessage("OnTriggerEnter", body);
        Assert.Equal((0.5f, 0.75f), Motors);
        Frames(15); // 0.3 s: the second interval, off
        Assert.Equal((0f, 0f), Motors);
        Frames(10); // 0.5 s: on again
        Assert.Equal((0.5f, 0.75f), Motors);
        // 51 frames in all are 1.02 s, past the 1 s total, so the pulse has stopped.
        Frames(26);
        Assert.Equal((0f, 0f), Motors);

        // A zone given only its pulse asset plays that one.
        var pulse = ScriptableObject.CreateInstance<PulseRumbleAdjustment>();
        (pulse.lowFrequency, pulse.highFrequency, pulse.pulseInterval, pulse.totalDuration) = (0.25f, 0.5f, 0.2f, 1f);
        var pulseZone = Make<RumbleManager>("Pulse zone", m => Set(m, "pulseRumble", pulse));
        Frames(1);
        // Entry starts the pulse asset's first on interval at its 0.25 and 0.5 speeds with no
        // frame in between.
        pulseZone.SendMessage("OnTriggerEnter", body);
        Assert.Equal((0.25f, 0.5f), Motors);
        // The run must end with no exception recorded on Host.
        Assert.Null(Host.lastException);
    }

    // VibrationsToggle off stops a rumble and keeps the motors still; on, they run.
    [Fact]
    public void VibrationsOffKeepTheMotorsStill()
    {
        MakePlayer();
        var toggle = Make<VibrationsToggle>("Vibrations", v =>
        {
            // The Toggle's onValueChanged calls VibrationsCheck, so each isOn change below goes
            // through the component.
            v.gameObject.AddComponent<Toggle>().onValueChanged.AddListener(_ => v.VibrationsCheck());
            Set(v, "textMeshPro", v.gameObject.AddComponent<TextMeshProUGUI>());
        }).GetComponent<Toggle>();
        var call = Make<RumbleCall>("Call");
        Frames(1);
        call.CallConstantRumble(Constant());
        // Turning off during a rumble zeroes the motors at once, and a rumble started while off
        // still leaves them at zero two frames later.
        toggle.isOn = false;
        Assert.Equal((0f, 0f), Motors);
        call.CallConstantRumble(Constant());
        Frames(2);
        Assert.Equal((0f, 0f), Motors);
        // Back on, a fresh constant rumble reaches its speeds within two frames.
        toggle.isOn = true;
        call.CallConstantRumble(Constant());
        Frames(2);
        Assert.Equal((0.25f, 0.5f), Motors);
    }

    // Holding zoom narrows the view and slows the look; released, both come back.
    [Fact]
    public void ZoomNarrowsTheViewAndSlowsTheLook()
    {
        MakePlayer();
        Frames(1);
        // Holding the right button zooms: after 5 frames the field of view is strictly between 30
        // and 60, after 15 it is exactly 30.
        Mouse.current.rightButton.Press();
        Frames(5);
        Assert.InRange(cam.fieldOfView, 30.1f, 59.9f); // on its way
        Frames(10);
        Assert.Equal(30f, cam.fieldOfView);
        Look(new Vector2(4f, 0f), 5); // a fifth of 2 degrees a frame
        Assert.Equal(2f, Yaw, 2);
        Mouse.current.rightButton.Release();
        Frames(15);
        Assert.Equal(60f, cam.fieldOfView);
        // 15 frames after release the view is back at 60, and one Look of the same (4, 0) delta
        // now turns the yaw 4 degrees instead of 2.
        Look(new Vector2(4f, 0f));
        Assert.Equal(4f, Yaw, 2);
    }

    // SetDistortion reaches the Distortion material; DesactiveCameras turns the player's off.
    [Fact]
    public void DistortionReachesItsMaterialAndCamerasGoOff()
    {
        Renderer heat = null;
        // The Distortion is parented to the object MakePlayer hands its callback and gets a
        // renderer with a material built from a null shader, so _HeatDistortion can be read back.
        MakePlayer(null, c =>
        {
            heat = Make<Distortion>("Heat", null, c).gameObject.AddComponent<MeshRenderer>();
            heat.material = new Material((Shader)null);
        });
        // One camera is a child of the player camera, the other stands apart; DesactiveCameras
        // must turn off both the player camera and its child while DeadCam stays enabled.
        var second = Make<Camera>("Overlay", null, cam.transform);
        var deadCam = Make<Camera>("DeadCam");
        Frames(1);
        var zoom = cam.GetComponent<PlayerCameraZoom>();
        zoom.SetDistortion(0.3f);
        Assert.Equal(0.3f, heat.material.GetFloat("_HeatDistortion"));
        zoom.DesactiveCameras();
        Assert.False(cam.enabled || second.enabled);
        Assert.True(deadCam.enabled);
    }

    // A fade reaches full black over its time, then clear over its own.
    [Fact]
    public void FadeReachesBlackThenClear()
    {
        var fade = Make<FadeControler>("Fade");
        var image = fade.GetComponent<Image>();
        // FadeIn(1) starts at alpha 0, is at 0.5 after 25 frames (0.5 s) and 1 after 51;
        // FadeOut(0.2) halves in 5 frames (0.1 s) and is clear after 11.
        fade.FadeIn(1f);
        Assert.Equal(0f, image.color.a);
        Frames(25);
        Assert.Equal(0.5f, image.color.a, 3);
        Frames(26);
        Assert.Equal(1f, image.color.a);
        fade.FadeOut(0.2f);
        Frames(5);
        Assert.Equal(0.5f, image.color.a, 3);
        Frames(6);
        Assert.Equal(0f, image.color.a);
    }

    // Life runs out while running: fade, UI off, music; 3 s later death, reload.
    [Fact]
    public void LifeTimeRunningOutKillsThePlayer()
    {
        var deathClip = new AudioClip { name = "death" };
        // Life starts at 0.5 with time scale 1; deathClip is the clip expected from the music when
        // it runs out.
        Make<TimeManager>("TimeManager", t =>
        {
            Set(t, "startTimeFromNewGame", 0.5f);
            Set(t, "scaleTime", 1f);
            Set(t, "deathClip", deathClip);
        });
        var music = Make<MusicManager>("Music");
        var fade = Make<FadeControler>("Fade").GetComponent<Image>();
        var reticle = Make<Reticle>("Reticle", r => Set(r, "reticleImage", r.gameObject.AddComponent<Image>())).GetComponent<Image>();
        var inventory = Make<InventoryUI>("Inventory", i => i.gameObject.AddComponent<Image>()).gameObject;
        Make<SuccessManager>("Success");
        // Body and dead camera start inactive so the asserts can see DeadBox show them.
        Animator deadBody = Hidden<Animator>("DeadBody");
        Camera deadCam = Hidden<Camera>("DeadCam");
        var deadBox = Make<DeadBox>("DeadBox", d =>
        {
            d.gameObject.AddComponent<AudioSource>();
            Set(d, "deadCam", deadCam);
            Set(d, "animator", deadBody);
        });
        Make<MainClock>("MainClock", c =>
        {
            // SaveManager starts with no item states, beside a Party on the same object.
            c.gameObject.AddComponent<SaveManager>().itemStates = new PlaceableItemStateStruct[0];
            c.gameObject.AddComponent<Party>();
        });
        MakePlayer();
        // W and left shift stay pressed for the whole test, so the player is running, stepped in
        // 0.1 s frames.
        keys.wKey.Press();
        keys.leftShiftKey.Press();
        Frames(1, 0.1f);
        // Music is set to 2 after the first frame; the final 0 shows that this setting is not kept
        // through death.
        SaveManager.getInstance.SetCurrentMusic(2); // progress not saved

        Frames(4, 0.1f); // 0.5 - 0.32 a frame from the second frame on: gone in the fourth
        // The fade has just begun, interaction is off, the reticle cleared, the inventory hidden,
        // and the death clip plays once without looping.
        Assert.InRange(fade.color.a, 0.01f, 0.1f);
        Assert.False(motor.GetComponent<PlayerInteractor>().enabled);
        Assert.Equal(Color.clear, reticle.color);
        Assert.False(inventory.activeSelf);
        Assert.Contains(music.GetComponents<AudioSource>(), s => s.clip == deathClip && s.isPlaying && !s.loop);

        // 2.7 s later the screen is nearly black while the player's motor and camera still run and
        // the dead camera stays hidden.
        Frames(27, 0.1f);
        Assert.InRange(fade.color.a, 0.9f, 1f);
        Assert.True(motor.enabled && cam.enabled && !deadCam.gameObject.activeSelf);

        // Five more frames carry past the 3 s: motor and camera off, fade cleared, dead camera and
        // body shown in one of three death states, DeadBox audio playing, one death counted in
        // PlayerPrefs and the music reset to 0.
        Frames(5, 0.1f);
        Assert.False(motor.enabled);
        Assert.Equal(0f, fade.color.a);
        Assert.False(cam.enabled);
        Assert.True(deadCam.gameObject.activeSelf && deadBody.gameObject.activeSelf);
        Assert.Contains(deadBody.currentState, new[] { "Dead 1", "Dead 2", "Dead 3" });
        Assert.True(deadBox.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("s_diedcount"));
        Assert.Equal(0, SaveManager.getInstance.currentMusic);
        Assert.Null(Host.lastException);
    }
}

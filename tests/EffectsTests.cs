/*
 * Checks lighting and effect components in a scene: switched and powered lamps, distance and level
 * culling, candle flicker, shader-driven fades, moving props, toys, doll eyes and fog volumes.
 * Objects are made with Make and set up with Set, which here also takes several name-value pairs
 * at once; the scene is stepped with Frames and read back from transforms, lights and renderer
 * materials. Random.InitState fixes the seed so the candle's random intensities repeat between
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

public class EffectsTests : HauntScene
{
    /// <summary>
    /// Reads a named float from the component's renderer material.
    /// </summary>
    static float Float(Component c, string name) => c.GetComponent<Renderer>().material.GetFloat(name);

    // The switcher turns plain lights and a powered lamp, lit only with power; a defect lamp flickers.
    [Fact]
    public void LightsFollowTheSwitchAndThePower()
    {
        GameObject on = new GameObject("On"), off = new GameObject("Off"), bulb = new GameObject("Bulb");
        var lamp = Make<LightOnOff>("Lamp", l => Set(l, ("on", on), ("off", off)));
        var sw = Make<LightsSwitcher>("Switch", s => Set(s, "lights", new[] { lamp.gameObject, bulb }));
        Frames(1);
        // Before power the switcher reports on, yet the lamp shows its off object, while the plain
        // bulb is active.
        Assert.Equal((true, false, true, true), (sw.currentLightIsOn, on.activeSelf, off.activeSelf, bulb.activeSelf));
        SaveManager.getInstance.ActiveElectricity();
        Assert.Equal((true, false), (on.activeSelf, off.activeSelf));
        // Switching off hides the lamp's on object and the bulb and shows off; the second
        // SwitchState turns them back on before the defect test.
        sw.SwitchState();
        Assert.Equal((false, true, false), (on.activeSelf, off.activeSelf, bulb.activeSelf));
        sw.SwitchState();
        // High 0.1 s and low 0.3 s: after 6 frames (0.12 s) the lamp is off, and 16 more (0.44 s
        // in all) pass 0.4 s, so it is on again.
        Make<DefectLight>("Defect", d => Set(d, ("lightOnOff", lamp), ("minTimeHigh", 0.1f), ("maxTimeHigh", 0.1f), ("minTimeLow", 0.3f), ("maxTimeLow", 0.3f)));
        Frames(6);
        Assert.Equal((false, true), (on.activeSelf, off.activeSelf));
        Frames(16);
        Assert.True(on.activeSelf);
    }

    // ChildOptimizer culls a far light looked away from; a level's group shows on it only; a candle stays in bounds.
    [Fact]
    public void LightsCullAndFlicker()
    {
        Random.InitState(4);
        var player = Player(Vector3.zero).transform;
        // A light of range 10 stands 20 units ahead of the player at the origin.
        var far = Make<ChildOptimizer>("Far", c => { c.gameObject.AddComponent<Light>().range = 10f; c.transform.position = new Vector3(0, 0, 20); }).GetComponent<Light>();
        var lifts = Make<LiftLightsManager>("Lifts", m => m.enabled = false);
        var lamp = new GameObject("Lamp");
        Make<LightGroupeByPlayerHeight>("Level1", g => { g.heightForActive = 1; g.lightsManager = lifts; lamp.transform.SetParent(g.transform); });
        var flame = Make<CandleLightEffect>("Candle").GetComponent<Light>();
        Frames(1);
        // Facing it, the light stays on; the level group's lamp stays hidden while no level is
        // set.
        Assert.Equal((true, false), (far.enabled, lamp.activeSelf));
        // Turned 180 degrees to look away, the far light is culled; level 1 shows the group's
        // lamp.
        player.rotation = Quaternion.Euler(0, 180, 0);
        Set(lifts, "currentPlayerLevel", 1);
        Frames(1);
        Assert.Equal((false, true), (far.enabled, lamp.activeSelf));
        // Five units from the light, inside its range of 10, it comes back on despite facing away;
        // level 2 hides the lamp.
        player.position = new Vector3(0, 0, 15);
        Set(lifts, "currentPlayerLevel", 2);
        Frames(1);
        Assert.Equal((true, false), (far.enabled, lamp.activeSelf));
        // With seed 4, each of 60 frames keeps the candle between 230 and 760.
        for (int i = 0; i < 60; i++) { Frames(1); Assert.InRange(flame.intensity, 230f, 760f); }
    }

    // Distortion, GhostTransition, MainDoorText and SpriteTransparancyController run their fades.
    [Fact]
    public void EffectsDriveTheirMaterials()
    {
        var warp = Make<Distortion>("Warp", d => Drawn(d.gameObject));
        var ghost = Make<GhostTransition>("Ghost", g => { Drawn(g.gameObject); Set(g, ("transitionTime", 0.2f), ("startTransition", true), ("curve", Line)); });
        var text = Make<MainDoorText>("Text", t => Set(t, ("rend", Drawn(t.gameObject)), ("appearTime", 0.2f), ("curve", Line)));
        var pic = Make<Image>("Pic");
        var sprite = Make<SpriteTransparancyController>("Sprite", s => { pic.transform.SetParent(s.transform); Set(s, ("alphaTime", 0.2f), ("curve", AnimationCurve.Linear(0, 0, 0.5f, 1))); });
        Frames(1);
        // StartDisapearDistortion sets _HeatDistortion to 0.9 at once, and it reaches 0 by the
        // later check.
        warp.StartDisapearDistortion(0.2f);
        Assert.Equal(0.9f, Float(warp, "_HeatDistortion"), 3);
        // The ghost starts its own 0.2 s transition: 4 frames give _Transition 1, and after 24 it
        // rounds to 2; the text's _Disparition reaches 1.
        text.Appear(true);
        Frames(4);
        Assert.Equal(1f, Float(ghost, "_Transition"), 3);
        Frames(20);
        Assert.Equal((0f, 2f, 1f), (Float(warp, "_HeatDistortion"), Mathf.Round(Float(ghost, "_Transition")), Float(text, "_Disparition")));
        // The sprite starts hidden with alpha 0; its curve rises to 1 at 0.5, so five frames after
        // Appear the picture is opaque, and ten more hide it again.
        Assert.Equal((false, 0f), (Shown(sprite), pic.color.a));
        sprite.Appear();
        Frames(5);
        Assert.Equal(1f, pic.color.a, 2);
        Frames(10);
        Assert.False(Shown(sprite));
    }

    // PerpetualRotation(Sprite), CameraTraveling, Simple2PointsAnimation, Roll and Tirroir move as set.
    [Fact]
    public void PropsMoveBetweenTheirPoses()
    {
        // At 90 degrees a second, 5 frames of 0.2 s turn the object to 90 on Y, and the sprite
        // wheel to 270 on Z.
        var spin = Make<PerpetualRotation>("Spin", p => Set(p, ("rotationSpeed", 90f), ("axis", PerpetualRotation.Axis.Y)));
        var wheel = Make<PerpetualRotationSprite>("Wheel", p => { p.gameObject.AddComponent<RectTransform>(); Set(p, "rotationSpeed", 90f); });
        Transform a = new GameObject("A").transform, b = new GameObject("B").transform;
        b.localPosition = new Vector3(0, 0, 2);
        var cam = Make<Camera>("Cam").transform;
        Make<CameraTraveling>("Travel", t => { cam.SetParent(t.transform); Set(t, ("pointA", a), ("pointB", b), ("travelingTime", 0.2f), ("travelingCurve", Line), ("loop", true)); });
        Frames(5, 0.2f);
        Assert.Equal(90f, spin.transform.localEulerAngles.y, 2);
        Assert.Equal(270f, Assert.IsType<RectTransform>(wheel.transform).localEulerAngles.z, 2);
        Frames(5);
        Assert.Equal(1f, cam.localPosition.z, 3); // at B, and on its way back

        int ends = 0;
        // The door rises to y=1 in 0.1 s on a linear curve: 3 frames (0.06 s) give 0.6, and 8 end
        // at up with onEndMovingToOne raised once.
        var door = Make<Simple2PointsAnimation>("Door", d => { d.movePositions = true; d.stateOnePosition = Vector3.up; Set(d, ("animationTime", 0.1f), ("animationCurve", Line)); });
        On(door, "onEndMovingToOne", () => ends++);
        // Four steps make 90 degrees each; two OneStepDown calls end at position 3 and 270
        // degrees.
        var roll = Make<Roll>("Roll", r => Set(r, ("stepCount", 4), ("animationTime", 0.1f), ("animationCurve", Line), ("rotationAxis", Roll.RotationAxis.Y)));
        // One MoveToNextPosition carries the drawer to its second position, z = 1.
        var drawer = Make<Tirroir>("Drawer", t => Set(t, ("positions", new[] { Vector3.zero, Vector3.forward }), ("animationTime", 0.1f), ("animationCurve", Line)));
        Frames(1);
        door.GoToOneState();
        roll.OneStepDown(); roll.OneStepDown();
        drawer.MoveToNextPosition();
        Frames(3);
        Assert.Equal(0.6f, door.transform.localPosition.y, 2);
        Frames(5);
        Assert.Equal((Vector3.up, 1, false), (door.transform.localPosition, ends, door.isOnZeroPosition));
        Assert.Equal((3, 270f), (roll.currentPosition, Mathf.Round(roll.transform.localEulerAngles.y)));
        Assert.Equal(1f, drawer.transform.localPosition.z, 3);
    }

    // The horse slows on each animation end down to a stop; the draw toy steps its colours unclamped; doll eyes start dark, then show a hint.
    [Fact]
    public void ToysAndDollEyesShowTheirState()
    {
        // Speed starts at 0.25 and each animation end takes 0.1: 0.15, then 0.05, then it stops at
        // 0 rather than going negative.
        var horse = Make<Horse>("Horse", h => { h.gameObject.AddComponent<Animator>(); Set(h, ("animationStartSpeed", 0.25f), ("decrementStartSpeed", 0.1f)); }).GetComponent<Animator>();
        var toy = Make<NumberDrawToy>("Toy", t => Drawn(t.gameObject));
        var glow = new GameObject("Glow").AddComponent<Light>();
        var eye = Make<DollEyes>("Eye", d => Set(d, ("eyesRenderer", new[] { Drawn(d.gameObject) }), ("eyesLights", new[] { glow }), ("blackBase", Color.gray), ("redBase", Color.red), ("redEmissive", Color.blue), ("redLight", Color.cyan)));
        var look = eye.GetComponent<Renderer>().material;
        // Before any frame the eye already shows emission on, the grey base and its light off.
        Assert.Equal((true, Color.gray, false), (look.IsKeywordEnabled("_EMISSION"), look.GetColor("_BaseColor"), glow.enabled));
        Frames(1);
        Assert.Equal(0.25f, horse.speed);
        for (int i = 0; i < 3; i++) horse.SendMessage("EndOfAnimation");
        Assert.Equal(0f, horse.speed);
        // Values are scaled by 10 and rounded: one NextRed gives red 0.7, four PreviousGreen give
        // green -0.1.
        toy.NextRed();
        for (int i = 0; i < 4; i++) toy.PreviousGreen();
        Assert.Equal((7f, -1f), (Mathf.Round(Float(toy, "_Red") * 10), Mathf.Round(Float(toy, "_Green") * 10)));
        // SetColor(2) swaps in the red base, blue emission and a lit cyan light.
        eye.SetColor(2);
        Assert.Equal((Color.red, Color.blue, true, Color.cyan), (look.GetColor("_BaseColor"), look.GetColor("_EmissionColor"), glow.enabled, glow.color));
    }

    // Inside a PPV volume the camera takes its fog.
    [Fact]
    public void FogFollowsTheVolumeTheCameraIsIn()
    {
        // Layer 9 is named PPV for the volume; a sphere of radius 5 at the origin holds the camera
        // at x = 3, so one frame sets fog on at density 0.3.
        LayerMask.SetLayerName(9, "PPV");
        Make<FogTool>("Volume", f => { f.gameObject.layer = 9; f.gameObject.AddComponent<SphereCollider>().radius = 5f; f.m_fog = true; f.m_density = 0.3f; });
        Make<FogSettings>("Camera", c => c.transform.position = new Vector3(3, 0, 0));
        Frames(1);
        Assert.Equal((true, 0.3f), (RenderSettings.fog, RenderSettings.fogDensity));
    }
}

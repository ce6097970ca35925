using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : PlayTest
{
    // An option control as a menu holds it: the script beside its Slider/Toggle, whose change calls hook.
    static T Option<T, C>(string name, Transform panel, System.Action<T, C> setup = null) where T : MonoBehaviour where C : Component
    {
        return Make<T>(name, t => { setup?.Invoke(t, t.gameObject.AddComponent<C>()); }, panel);
    }

    static TextMeshProUGUI Label(object option, string field)
    {
        var label = new GameObject("Label").AddComponent<TextMeshProUGUI>();
        Set(option, field, label);
        return label;
    }

    // Setters and SaveSettings write PlayerPrefs, read back at the next Awake; EraseSettings clears.
    [Fact]
    public void SettingsComeBackAtNextAwakeUntilErased()
    {
        Settings.getInstance.getMouse_Horizontal_Sensitivity = 40;
        Settings.getInstance.getJoystick_Y_Sensitivity = 60;
        Settings.getInstance.getInvertYAxe = true;
        Settings.getInstance.getSwaying = false;
        Set(Settings.getInstance, "examineRotationSensitivity", 90f);
        Settings.getInstance.SaveSettings();

        Restart();
        Assert.Equal(40, Settings.getInstance.getMouse_Horizontal_Sensitivity);
        Assert.Equal(60, Settings.getInstance.getJoystick_Y_Sensitivity);
        Assert.Equal(90, Settings.getInstance.getExamineRotationSensitivity);
        Assert.True(Settings.getInstance.getInvertYAxe);
        Assert.False(Settings.getInstance.getSwaying);

        Settings.getInstance.EraseSettings();
        Restart();
        Assert.Equal(25, Settings.getInstance.getMouse_Horizontal_Sensitivity);
        Assert.Equal(120, Settings.getInstance.getExamineRotationSensitivity);
        Assert.False(Settings.getInstance.getInvertYAxe);
        Assert.True(Settings.getInstance.getSwaying);
    }

    (Slider music, Slider sound, TMP_Text musicLabel, TMP_Text soundLabel) AudioMenu()
    {
        Make<GameManager>("GameManager");
        var panel = new GameObject("AudioPanel");
        panel.SetActive(false); // the options page is closed at start
        TMP_Text ml = null, sl = null;
        Slider music = null, sound = null;
        Option<AudioMusicVolumes, Slider>("Music", panel.transform, (o, s) => { ml = Label(o, "valueText"); music = s; s.onValueChanged.AddListener(_ => o.SetMusicVolume()); });
        Option<AudioSoundVolumes, Slider>("Sound", panel.transform, (o, s) => { sl = Label(o, "valueText"); sound = s; s.onValueChanged.AddListener(_ => o.SetSoundVolume()); });
        Frames(1);
        return (music, sound, ml, sl);
    }

    // The sliders set the music and listener volumes, show 0-100 and come back at the next start.
    [Fact]
    public void AudioSlidersSetVolumesAndComeBack()
    {
        var menu = AudioMenu();
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal("50", menu.musicLabel.text);

        menu.music.value = 0.25f;
        menu.sound.value = 0.75f;
        Assert.Equal("25", menu.musicLabel.text);
        Assert.Equal("75", menu.soundLabel.text);
        Assert.Equal(0.75f, AudioListener.volume);
        Assert.Equal(0.25f, Get<float>(MusicManager.getInstance, "prefVolumeValue"));

        Restart();
        menu = AudioMenu();
        Assert.Equal(0.75f, AudioListener.volume);
        Assert.Equal(0.25f, Get<AudioSource>(MusicManager.getInstance, "sourceA").volume);
        Assert.Equal("25", menu.musicLabel.text);
        Assert.Equal("75", menu.soundLabel.text);
    }

    (Slider bright, Slider fps, Toggle fs, Toggle vsync, TMP_Text fpsLabel, ColorAdjustments ca) GraphicsMenu()
    {
        var post = Make<Volume>("PostProcess", v => v.gameObject.AddComponent<PostProcessControler>());
        Make<PostProcessControler>("PostProcess 2"); // a second one in the scene destroys itself
        var ca = post.profile.Add<ColorAdjustments>();
        ca.postExposure.value = 0.5f;
        var r = Make<ResolutionButton>("Resolution", b => b.gameObject.AddComponent<TMP_Dropdown>());
        Slider bright = null, fps = null; Toggle fs = null, vsync = null; TMP_Text fpsLabel = null;
        Option<BrightnessExposureSlider, Slider>("Bright", null, (o, s) => { Label(o, "valueText"); bright = s; s.minValue = -2; s.maxValue = 2; s.onValueChanged.AddListener(_ => o.SetBrightnessExposure()); });
        Option<FPSLimitSlider, Slider>("Fps", null, (o, s) => { fpsLabel = Label(o, "textMeshPro"); fps = s; s.maxValue = 240; s.minValue = 45; s.wholeNumbers = true; s.onValueChanged.AddListener(_ => o.FPSLimiter()); });
        Option<FullScreenToggle, Toggle>("FullScreen", null, (o, t) => { Label(o, "textMeshPro"); fs = t; t.onValueChanged.AddListener(_ => o.FullScreenCheck()); });
        Option<VSyncToggleUI, Toggle>("VSync", null, (o, t) =>
        {
            Label(o, "textMeshPro"); vsync = t;
            Set(o, "fpsSlider", fps); Set(o, "resolutionButton", r);
            Set(o, "fillFpsSlider", new GameObject("Fill").AddComponent<Image>());
            Set(o, "backgroundFpsSlider", new GameObject("Back").AddComponent<Image>());
            t.onValueChanged.AddListener(_ => o.VSyncCheck());
        });
        Frames(2);
        return (bright, fps, fs, vsync, fpsLabel, ca);
    }

    // Brightness, FPS limit, fullscreen and VSync are applied, saved and read back at the next start.
    [Fact]
    public void GraphicsOptionsApplyAndComeBack()
    {
        var menu = GraphicsMenu();
        Assert.Equal(0.5f, menu.ca.postExposure.value);
        Assert.Equal(240, Application.targetFrameRate);
        Assert.True(Screen.fullScreen);
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.False(menu.fps.interactable); // VSync on greys the FPS slider

        menu.bright.value = 1f;
        menu.fps.value = 60f;
        menu.fs.isOn = false;
        menu.vsync.isOn = false;
        Frames(1);
        Assert.Equal(1.5f, menu.ca.postExposure.value);
        Assert.Equal("60 fps", menu.fpsLabel.text);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.False(Screen.fullScreen);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.True(menu.fps.interactable);

        Restart();
        menu = GraphicsMenu();
        Assert.Equal(1.5f, menu.ca.postExposure.value);
        Assert.Equal(1f, menu.bright.value);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(60f, menu.fps.value);
        Assert.False(Screen.fullScreen || menu.fs.isOn);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Null(Host.lastException);

        // With no controller in the scene, the one made on demand has no Volume: logged, no throw.
        Restart();
        PostProcessControler.getInstance.setExposure = 1f;
        Frames(1);
        Assert.Null(Host.lastException);
    }
}

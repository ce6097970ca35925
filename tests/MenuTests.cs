/*
 * Builds a menu from a NavigationUIManager whose pages are plain GameObjects, clicks Buttons
 * methods and asserts which single page is active after each click. The same setup also covers
 * scene loads, the save file, pausing, the death menu's help pictures, and the graphics widgets'
 * resolution handling. Every MakeMenu call refills the shared panels dictionary, so Shown always
 * checks the most recently built menu; a test that loads scenes rebuilds the menu from
 * Host.onSceneLoaded and steps a few Frames so each load can finish. Restart followed by a second
 * Graphics call checks what the next start reads back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : InteractionScene
{
    /// <summary>
    /// Each name is a NavigationUIManager field that gets its own page object; Shown checks every
    /// name here, so a page left out of this list is never asserted on.
    /// </summary>
    static readonly string[] PanelFields =
    {
        "gameMenuPanel", "creditsPanel", "contactPanel", "optionsPanel", "graphicOptionsPanel", "audioOptionsPanel",
        "sensitivityOptionsPanel", "controlsOptionsPanel", "newGameConfirmationPanel", "quitGameConfirmationPanel",
        "quitApplicationConfirmationPanel", "deathMenuPanel", "deathQuitConfirmationPanel", "helpPanel",
    };
    /// <summary>
    /// Maps each page field name to its object; replaced on every MakeMenu call.
    /// </summary>
    Dictionary<string, GameObject> panels;
    /// <summary>
    /// The test writes "{}" here only so the save file exists; what the tests check is whether it
    /// is deleted or kept.
    /// </summary>
    string SavePath => Path.Combine(dataPath, "Darkest.room");

    /// <summary>The menu canvas: a NavigationUIManager with one object per page, and the Buttons the UI clicks.</summary>
    Buttons MakeMenu(System.Action<NavigationUIManager> setup = null)
    {
        // A fresh dictionary drops the pages of a menu built before a scene load, so Shown only
        // sees the current menu.
        panels = new Dictionary<string, GameObject>();
        var navigation = Make<NavigationUIManager>("Navigation", n =>
        {
            // The assignment inside the call records the page under its field name and gives the
            // same object to the field, so the dictionary and the manager always hold the same
            // pages.
            foreach (string field in PanelFields) Set(n, field, panels[field] = new GameObject(field));
            // Runs after the pages are set, so a test can add extra fields such as the help
            // pictures.
            setup?.Invoke(n);
        });
        return Make<Buttons>("Buttons", b => Set(b, "navigationUIManager", navigation));
    }

    /// <summary>Only <paramref name="panel"/> is shown (none for null).</summary>
    void Shown(string panel)
    {
        // A page must be active exactly when its key equals panel; with null no key matches, so
        // every page must be hidden. The key is passed as the message so a failure names the page.
        foreach (var pair in panels) Assert.True(pair.Value.activeSelf == (pair.Key == panel), pair.Key);
    }

    // Each button shows its page; NewGame, then its confirmation, removes the save and loads the game scene.
    [Fact]
    public void ButtonsShowPagesAndNewGameStartsAfresh()
    {
        var buttons = MakeMenu();
        Frames(1);
        // The order matters: each click changes the page from the previous one. For example,
        // BackToOptions leads from the controls page back to options. NewGame comes last and
        // leaves its confirmation page open for the step below.
        foreach (var (button, panel) in new[]
        {
            ("OptionsMenu", "optionsPanel"), ("GraphicOptions", "graphicOptionsPanel"), ("AudioOptions", "audioOptionsPanel"),
            ("SensivityOptions", "sensitivityOptionsPanel"), ("ControlsOptions", "controlsOptionsPanel"),
            ("BackToOptions", "optionsPanel"), ("Credits", "creditsPanel"), ("MenuCredits", "creditsPanel"),
            ("ContactUs", "contactPanel"), ("QuitGameConfirmation", "quitGameConfirmationPanel"),
            ("QuitApplicationConfirmation", "quitApplicationConfirmationPanel"), ("BackToGameMenu", "gameMenuPanel"),
            ("DeathQuitConfirmation", "deathQuitConfirmationPanel"), ("BackToDeathMenu", "deathMenuPanel"),
            ("NewGame", "newGameConfirmationPanel"),
        })
        {
            Call(buttons, button);
            Shown(panel);
        }
        // Creating the save just before the confirmation gives the deletion check below something
        // to delete.
        File.WriteAllText(SavePath, "{}");
        buttons.NewGameConfirmation();
        // The frames give the scene load time to finish; build index 2 is the game scene.
        Frames(3);
        Assert.False(File.Exists(SavePath));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    // LoadSaveGame keeps the save; BackToTitle and BackToMainFromDeath load the title scene; QuitGame quits.
    [Fact]
    public void LoadKeepsTheSaveTitleAndQuit()
    {
        File.WriteAllText(SavePath, "{}");
        var loaded = new List<int>();
        var buttons = MakeMenu();
        // Each load records its build index and rebuilds the menu for the new scene. The lambda
        // reassigns the captured variable, so the next Call reaches the rebuilt buttons.
        Host.onSceneLoaded = i => { loaded.Add(i); buttons = MakeMenu(); };
        // Two loads, each followed by a different way back to the title, produce the index
        // sequence 2, 0, 2, 0.
        foreach (string button in new[] { "LoadSaveGame", "BackToTitle", "LoadSaveGame", "BackToMainFromDeath" })
        {
            Call(buttons, button);
            Frames(3);
        }
        Assert.Equal(new[] { 2, 0, 2, 0 }, loaded);
        Assert.True(File.Exists(SavePath));
        buttons.QuitGame();
        Assert.Equal(1, Application.quitCount);
    }

    // Pausing through PlayerMotor shows the game menu; BackToGame resumes and hides it.
    [Fact]
    public void PauseShowsTheGameMenu()
    {
        MakePlayer();
        var buttons = MakeMenu();
        Frames(1);
        // Escape goes through PlayerMotor, which opens the game menu.
        Press(Keyboard.current.escapeKey);
        Assert.True(GameManager.getInstance.onPause);
        Shown("gameMenuPanel");
        // Opening options first shows that BackToGame hides whichever page is open, not only the
        // game menu.
        buttons.OptionsMenu();
        buttons.BackToGame();
        Assert.False(GameManager.getInstance.onPause);
        Assert.Equal(1f, Time.timeScale);
        Shown(null);
        Assert.Null(Host.lastException);
    }

    // DeadBox's end event opens the death menu; HelpContinue counts, unlocks once and
    // shows the picture at the finished puzzles' count (the last past the end); NormalContinue reloads.
    [Fact]
    public void DeathMenuHelpAndContinue()
    {
        Make<SuccessManager>("Success");
        var pictures = ScriptableObject.CreateInstance<HelpPicSpritesList>();
        pictures.helpPicSprites = new[] { new Sprite { name = "pic0" }, new Sprite { name = "pic1" }, new Sprite { name = "pic2" } };
        var picture = new GameObject("HelpPicture").AddComponent<Image>();
        var buttons = MakeMenu(n => { Set(n, "helpPicSprites", pictures); Set(n, "helpImage", picture); });
        var deadBox = Make<DeadBox>("DeadBox", d => Set(d, "uiManager", Get<NavigationUIManager>(buttons, "navigationUIManager")));
        Frames(1);
        // The cursor is locked first, so the assertions below show that the death menu released
        // it.
        GameManager.getInstance.LockMouseCursor(true);
        // The message calls EndOfDeadAnimation on the DeadBox's components, the same call an
        // animation event would make.
        deadBox.gameObject.SendMessage("EndOfDeadAnimation");
        Shown("deathMenuPanel");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);

        // Four puzzle states with only the third finished give a count of one, which selects pic1,
        // the picture at index 1.
        var enigmas = SaveManager.getInstance.enigmasStates = Enumerable.Range(0, 4).Select(i => new EnigmasStateStruct { name = "E" + i }).ToArray();
        enigmas[2].finish = true;
        buttons.HelpContinue();
        Shown("helpPanel");
        Assert.Equal("pic1", picture.sprite.name);
        // With all four finished the count is 4, past the three pictures, so the last one, pic2,
        // is shown.
        foreach (var enigma in enigmas) enigma.finish = true;
        buttons.BackToDeathMenu();
        buttons.HelpContinue();
        Assert.Equal("pic2", picture.sprite.name);
        // The counter records both HelpContinue calls, but the achievement list holds ACH_HELP
        // only once.
        Assert.Equal(2, PlayerPrefs.GetInt("s_helpcount"));
        Assert.Equal(new[] { "ACH_HELP" }, SteamUserStats.unlockedAchievements);

        // Starts at -1 so the assertion fails if the hook never fires.
        int loaded = -1;
        Host.onSceneLoaded = i => loaded = i;
        buttons.NormalContinue();
        Frames(3);
        Assert.Equal(2, loaded);
    }

    /// <summary>The graphics page's VSync toggle (first in the scene, so it starts first) and resolution dropdown.</summary>
    (TMP_Dropdown, Toggle) Graphics()
    {
        var vsync = Make<VSyncToggleUI>("VSync", v =>
        {
            Set(v, "textMeshPro", v.gameObject.AddComponent<TextMeshProUGUI>());
            Set(v, "fpsSlider", new GameObject("Fps").AddComponent<Slider>());
            Set(v, "fillFpsSlider", new GameObject("Fill").AddComponent<Image>());
            Set(v, "backgroundFpsSlider", new GameObject("Back").AddComponent<Image>());
            // The Toggle calls VSyncCheck on every change, the same wiring a UI event would give.
            v.gameObject.AddComponent<Toggle>().onValueChanged.AddListener(_ => v.VSyncCheck());
        });
        var resolution = Make<ResolutionButton>("Resolution", r => r.gameObject.AddComponent<TMP_Dropdown>());
        // This link lets a VSync change reapply the resolution chosen in the dropdown.
        Set(vsync, "resolutionButton", resolution);
        return (resolution.GetComponent<TMP_Dropdown>(), vsync.GetComponent<Toggle>());
    }

    // Choosing one sets the screen and is kept for the next start; a VSync change reapplies it.
    [Fact]
    public void ResolutionChosenKeptAndReapplied()
    {
        var (dropdown, vsync) = Graphics();
        Frames(1);
        // The options run from smallest to largest, and the initial value is index 2, 1920 x 1080.
        Assert.Equal(new[] { "1280 x 720", "1600 x 900", "1920 x 1080" }, dropdown.options.Select(o => o.text));
        Assert.Equal(2, dropdown.value);
        // Setting the value raises the dropdown's change, which applies 1280 x 720.
        dropdown.value = 0;
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        // The screen is changed behind the dropdown's back, so the toggle change below must
        // restore the chosen 1280 x 720.
        Screen.SetResolution(1920, 1080, false);
        vsync.isOn = false;
        Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Null(Host.lastException);

        // The stored choice survives Restart, so the rebuilt dropdown reads index 0 back and
        // applies it again.
        Restart();
        (dropdown, _) = Graphics();
        Frames(1);
        Assert.Equal(0, dropdown.value);
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
    }

    // A saved resolution the screen no longer offers gives way to the current one.
    [Fact]
    public void UnknownSavedResolutionGivesTheCurrent()
    {
        // Index 5 lies past the three offered resolutions, so the dropdown falls back to the
        // current 1600 x 900, which is index 1.
        PlayerPrefs.SetInt("s_resolution", 5);
        Screen.SetResolution(1600, 900, true);
        var (dropdown, _) = Graphics();
        Frames(1);
        Assert.Equal(1, dropdown.value);
        Assert.Equal(1600, Screen.width);
    }
}

using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShellTests : PlayTest
{
    // LoadScene raises currentLoadingProgress frame by frame, then the scene switches.
    [Fact]
    public void LoadSceneRaisesProgressThenSwitches()
    {
        int loaded = -1;
        Host.onSceneLoaded = i => loaded = i;
        GameManager.getInstance.LoadScene(2);
        var seen = new List<float>();
        for (int f = 0; f < 10 && loaded < 0; f++) { Frames(1); seen.Add(GameManager.currentLoadingProgress); }

        Assert.Equal(2, loaded);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(seen[^1] > 0.5f);
        for (int i = 1; i < seen.Count; i++) Assert.True(seen[i] >= seen[i - 1]);
    }

    // Deaths, helps and play time are counted, kept and read back; each achievement once.
    [Fact]
    public void CountsUnlockOnceAndComeBackAtNextStart()
    {
        SceneManager.SetActiveSceneIndex(2);
        var success = Make<SuccessManager>("Success");
        Frames(50); // 1 s of play in scene 2
        success.DiedCounter(); success.FirstDeathSuccess(); // as DeadBox does
        success.HelpCounter(); success.UseHelpSuccess();    // as Buttons.HelpContinue does
        success.FirstDeathSuccess(); success.NeverDiedSuccess(); success.NeverHelpedSuccess();
        Assert.Equal(new[] { "ACH_FIRSTDEATH", "ACH_HELP" }, SteamUserStats.unlockedAchievements);
        Assert.Equal(2, SteamUserStats.storeStatsCount);

        Restart(); // play time saved as the SuccessManager goes
        Assert.Equal(1f, PlayerPrefs.GetFloat("s_gameTime"), 2);
        SceneManager.SetActiveSceneIndex(1);
        success = Make<SuccessManager>("Success");
        Frames(50); // not counted outside scene 2
        success.DiedCounter(); success.FirstDeathSuccess();
        success.HelpCounter(); success.UseHelpSuccess();
        success.YouBeatTheClock();
        Assert.Equal(2, PlayerPrefs.GetInt("s_diedcount"));
        Assert.Equal(2, PlayerPrefs.GetInt("s_helpcount"));
        Assert.Equal(new[] { "ACH_TIMEWIN" }, SteamUserStats.unlockedAchievements);
        Restart();
        Assert.Equal(1f, PlayerPrefs.GetFloat("s_gameTime"), 2);
    }

    // The never-died, never-helped and time rules; slow play gets no time achievement.
    [Fact]
    public void NeverRulesAndTimeLimit()
    {
        PlayerPrefs.SetFloat("s_gameTime", 3600f);
        var success = Make<SuccessManager>("Success");
        Frames(1);
        success.YouBeatTheClock();
        success.NeverDiedSuccess(); success.NeverHelpedSuccess();
        Assert.Equal(new[] { "ACH_NEVERDIED", "ACH_NEVERHELP" }, SteamUserStats.unlockedAchievements);
    }

    // SteamAchievement forwards UnityEvent calls; stats add up; nothing without Steam.
    [Fact]
    public void SteamAchievementForwardsAndStatsAdd()
    {
        var steam = Make<SteamAchievement>("Steam");
        steam.SetSteamStats("STAT_ROOMS", 3);
        steam.SetSteamStats("STAT_ROOMS", 2);
        steam.UnlockAchievement("ACH_REBOOTGAME");
        SteamUserStats.GetStat("STAT_ROOMS", out int rooms);
        Assert.Equal(5, rooms);
        Assert.Contains("ACH_REBOOTGAME", SteamUserStats.unlockedAchievements);

        SteamManager.Initialized = false;
        steam.SetSteamStats("STAT_ROOMS", 4);
        steam.UnlockAchievement("ACH_GAMECOMPLETED");
        SteamUserStats.GetStat("STAT_ROOMS", out rooms);
        Assert.Equal(5, rooms);
        Assert.DoesNotContain("ACH_GAMECOMPLETED", SteamUserStats.unlockedAchievements);
    }

    // A clip starts at the saved volume; the next one crossfades the first out over fadingTime.
    [Fact]
    public void ChooseMusicCrossfadesAtSavedVolume()
    {
        PlayerPrefs.SetFloat("s_music", 0.6f);
        var music = Make<MusicManager>("Music", m => Set(m, "fadingTime", 4f));
        var a = Get<AudioSource>(music, "sourceA");
        var b = Get<AudioSource>(music, "sourceB");
        AudioClip calm = new AudioClip(), storm = new AudioClip();

        GameManager.getInstance.ChooseMusic(calm);
        Assert.True(a.isPlaying && a.loop);
        Assert.Same(calm, a.clip);
        Assert.Equal(0.6f, a.volume, 3);

        GameManager.getInstance.ChooseMusic(storm);
        Assert.Same(storm, b.clip);
        Assert.True(b.isPlaying);
        Frames(50); // 1 s of 4
        Assert.Equal(0.45f, a.volume, 2);
        Assert.Equal(0.6f, b.volume, 3);
        Frames(160);
        Assert.False(a.isPlaying);
        Assert.True(b.isPlaying);

        // Changed twice within the fade: B, still fading out, takes the third clip and keeps it.
        AudioClip rain = new AudioClip();
        GameManager.getInstance.ChooseMusic(calm);
        Frames(50);
        GameManager.getInstance.ChooseMusic(rain);
        Frames(210);
        Assert.Same(rain, b.clip);
        Assert.True(b.isPlaying);
        Assert.Equal(0.6f, b.volume, 3);
        Assert.Null(Host.lastException);
    }
}

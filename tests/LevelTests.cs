/*
 * Loads gameplay levels through the test host and checks what a level sets up and how its own UI
 * behaves: the active level and environment objects, skybox, player start, enemy range and camera
 * far plane, then ad requests, the intro cutscene, pause and resume, end-of-level buttons and the
 * setting button. Each test starts a level with Play.Level, drives it with Do commands ("wait",
 * "press") that return the records made during that step, and asserts on those records, on
 * Engine.Records, PlayerPrefs and scene objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Levels 1–4 use Env1–Env4, 5–8 and 9–12 repeat that, 13–15 use Env1–Env3 and 16 returns to
    /// Env1; range is 50 in Env1 and Env2 and 80 in Env3 and Env4; only levels 2 and 5 expect a far
    /// clip plane of 55.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 50, 1000f)]
    [InlineData(2, 2, 50, 55f)]
    [InlineData(3, 3, 80, 1000f)]
    [InlineData(4, 4, 80, 1000f)]
    [InlineData(5, 1, 50, 55f)]
    [InlineData(6, 2, 50, 1000f)]
    [InlineData(7, 3, 80, 1000f)]
    [InlineData(8, 4, 80, 1000f)]
    [InlineData(9, 1, 50, 1000f)]
    [InlineData(10, 2, 50, 1000f)]
    [InlineData(11, 3, 80, 1000f)]
    [InlineData(12, 4, 80, 1000f)]
    [InlineData(13, 1, 50, 1000f)]
    [InlineData(14, 2, 50, 1000f)]
    [InlineData(15, 3, 80, 1000f)]
    [InlineData(16, 1, 50, 1000f)]
    public void LevelSetupActivatesOnlyItsLevelAndEnvironment(int level, int env, int range, float far)
    {
        Play.Level(level);
        var manager = TempGameManager.Instance;

        // All 16 level roots are checked, so setup must switch every other level off, not only
        // turn its own on.
        for (int n = 1; n <= 16; n++) Assert.Equal(n == level, Play.Find("Level_" + n).activeSelf);
        for (int e = 1; e <= 4; e++) Assert.Equal(e == env, Play.Find("Env" + e).activeSelf);
        Assert.Equal("Skybox_Env" + env, RenderSettings.skybox.name);
        // Start positions are indexed from zero: level 1 reads entry 0, level 16 entry 15. The
        // player must also end up with no parent.
        Assert.Equal(manager.Player_Positions_AcordToLevel[level - 1], manager.Control.transform.position);
        Assert.Null(manager.Control.transform.parent);
        // ActiveRange is read from the type itself, so it is the value the level's setup left
        // there.
        Assert.Equal(range, EnemyAI.ActiveRange);
        Assert.Equal(far, manager.MainCameraObj.GetComponent<Camera>().farClipPlane);
    }

    [Fact]
    public void InterstitialIsAskedForUnlessAdsWereRemoved()
    {
        Play.Level(2).Do("wait 0.1");
        Assert.Contains("ad: AdMob ShowInterstitialAd", Engine.Records);
        Assert.DoesNotContain("ad: AdMob DisableAd", Engine.Records);

        // Opens the menu with RemoveAds = 1 and LevelSelected = 2, then loads scene "2" and runs
        // one step, as if level 2 were started with ads removed.
        Play.Open("MainMenu", ("RemoveAds", 1), ("LevelSelected", 2));
        Engine.OpenScene("2");
        Engine.Step();
        Assert.Contains("ad: AdMob DisableAd", Engine.Records);
        // The log held ShowInterstitialAd after the first half, so these checks pass only if it no
        // longer holds that half's records.
        Assert.DoesNotContain("ad: AdMob ShowInterstitialAd", Engine.Records);
    }

    [Fact]
    public void CutsceneTypesSpeaksAndMovesTheCameraPerLineThenRestoresControls()
    {
        var player = Play.Level(3);
        // A tenth of a second in, the dialogue panel is not up yet.
        player.Do("wait 0.1");
        Assert.False(Play.Shown("DialoguePanel"));
        var camera = Play.Find("CutsceneCamera").transform;

        // Within 3.2 s the first line is spoken and the controls are hidden for the cutscene.
        var first = player.Do("wait 3.2");
        Assert.False(Play.Shown("Controls"));
        Assert.Contains("speak: Our patrol went silent near the river camp.", first);
        var typed = Play.Text("DialogueText");
        // A partly filled text shows the line is typed out over time; three more seconds complete
        // it.
        Assert.True(typed.Length > 0 && typed.Length < "Our patrol went silent near the river camp.".Length);
        player.Do("wait 3");
        Assert.Equal("Our patrol went silent near the river camp.", Play.Text("DialogueText"));

        // Next speaks the second line during the press itself and moves the cutscene camera,
        // compared by world position.
        var before = camera.position;
        Assert.Contains("speak: Scouts report armed guards all around the camp.", player.Do("press DialogueHandling.NextButton"));
        Assert.NotEqual(before, camera.position);
        // This press brings the last line; four seconds finish typing it, and the button label
        // then reads OK.
        player.Do("press DialogueHandling.NextButton");
        player.Do("wait 4");
        Assert.Equal("Move in, eliminate the guards and secure the area.", Play.Text("DialogueText"));
        Assert.Equal("OK", Play.Text("Label"));
        Assert.False(TempGameManager.CutsceneOver);

        // Only this final press closes the panel, brings the controls back and sets CutsceneOver.
        player.Do("press DialogueHandling.NextButton");
        Assert.False(Play.Shown("DialoguePanel"));
        Assert.True(Play.Shown("Controls"));
        Assert.True(TempGameManager.CutsceneOver);
    }

    /// <summary>
    /// Each level has its own pair of localization keys, spoken in order: the first while the
    /// cutscene runs, the second on one Next press.
    /// </summary>
    [Theory]
    [InlineData(1, "leveloo", "levelot")]
    [InlineData(2, "levelto", "leveltt")]
    [InlineData(3, "leveltro", "leveltrt")]
    [InlineData(4, "levelfo", "levelfot")]
    [InlineData(5, "levelfio", "levelfit")]
    [InlineData(6, "levelso", "levelst")]
    [InlineData(7, "levelseo", "levelset")]
    [InlineData(8, "leveleo", "levelet")]
    [InlineData(9, "levelno", "levelnt")]
    [InlineData(10, "levelteo", "leveltet")]
    [InlineData(11, "levelelo", "levelelt")]
    [InlineData(12, "leveltwo", "leveltwt")]
    [InlineData(13, "leveltho", "leveltht")]
    [InlineData(14, "levelforo", "levelfort")]
    [InlineData(15, "levelfifo", "levelfift")]
    [InlineData(16, "levelsixo", "levelsixt")]
    public void EachLevelSpeaksItsOwnLines(int level, string first, string second)
    {
        var player = Play.Level(level);
        while (!Play.Shown("NextButton")) player.Do("wait 0.5");
        player.Do("press DialogueHandling.NextButton");
        // Exactly two speak records, in order, so nothing else may have been spoken since the
        // level loaded.
        var spoken = Engine.Records.Where(r => r.StartsWith("speak: ")).ToList();
        var text = Play.Find("DialogueText").GetComponent<Localize>();
        // Expected lines come from the dialogue text's own Localize component; the next check
        // requires the spoken line not to contain the raw key.
        Assert.Equal(new[] { "speak: " + text.LocalizeText(first), "speak: " + text.LocalizeText(second) }, spoken);
        Assert.DoesNotContain(first, spoken[0]);
    }

    [Fact]
    public void PauseResumeMutesAndFreezesThenRestores()
    {
        var player = Play.Level(2);
        Play.SkipCutscene(player);

        // Pause shows its panel during the press and also sets timeScale and listener volume to 0
        // and hides the 2D minimap; Resume restores all three.
        Assert.Contains("shown Canvas/PausePanel", player.Do("press ButtonScript.Pause"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(Play.Shown("MiniMapCanvas2D"));

        Assert.Contains("hidden Canvas/PausePanel", player.Do("press ButtonScript.Resume"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(Play.Shown("MiniMapCanvas2D"));
    }

    /// <summary>
    /// Retry reloads the level's own scene "2"; MainMenu goes to "Loading", the end-of-level Next
    /// to "MainMenu", LevelSelection to its namesake.
    /// </summary>
    [Theory]
    [InlineData("Retry", "2")]
    [InlineData("MainMenu", "Loading")]
    [InlineData("NextButton", "MainMenu")]
    [InlineData("LevelSelection", "LevelSelection")]
    public void EndOfLevelButtonsLoadTheirScene(string button, string scene)
    {
        var player = Play.Level(2);
        Play.SkipCutscene(player);
        // Pausing first leaves timeScale at 0, so the last check shows each button sets it back to
        // 1.
        player.Do("press ButtonScript.Pause");

        Assert.Contains("scene: " + scene, player.Do("press ButtonScript." + button));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SettingButtonFreezesTimeTwoSecondsLaterAndReportsTheMissingCallback()
    {
        var player = Play.Level(2);
        Play.SkipCutscene(player);
        // The warning about DisableRCCControlButton is recorded during the press, not the wait;
        // 2.5 s later time is frozen and Setting_bool is set.
        var pressed = player.Do("press ButtonScript.SettingButton");
        player.Do("wait 2.5");

        Assert.Equal(0f, Time.timeScale);
        Assert.True(CanvasHandler.Setting_bool);
        Assert.Contains("warn: Trying to Invoke method: ButtonScript.DisableRCCControlButton couldn't be called.", pressed);
    }
}

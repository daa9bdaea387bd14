/*
 * Drives the main menu through the test host from stage choice to level load: choosing a stage
 * writes LevelSelected and LevelName, the weapon panels save a primary and a secondary pick and
 * refuse locked ones, and a difficulty button saves the difficulty and loads the chosen level's
 * scene. The remaining tests cover settings buttons, the quit, rate, store and no-ads panels, the
 * Escape key and the ad requests made on opening. Unlock state is set per test through the
 * LevelNCompleted PlayerPrefs keys before any press, and each step's returned records show which
 * panels were shown or hidden and when.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ChoosingAnUnlockedStageSavesItAndOpensWeaponSelection()
    {
        // One NextStage press makes CityLevel_1 choose level 2, saved both as the int
        // LevelSelected and as the scene name string LevelName.
        var player = Play.Open("MainMenu");
        player.Do("press StagesSelectionWithAnimation.NextStage");
        player.Do("press LevelButtonHandler.CityLevel_1");
        // The panel switch happens within the following second: the records of that wait hold both
        // the hide and the show.
        var seen = player.Do("wait 1");

        Assert.Equal(2, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal("2", PlayerPrefs.GetString("LevelName"));
        Assert.Contains("hidden Canvas/LevelSelectionPanel", seen);
        Assert.Contains("shown Canvas/WeaponSelectionPanel", seen);
        Assert.True(Play.Shown("PrimaryWeaponPanel"));
    }

    /// <summary>
    /// Level is counter + 1 in every row; the scene name repeats 1 to 4 every four levels (level 5
    /// gives "1", level 7 gives "3"), and level 16 gives "1".
    /// </summary>
    [Theory]
    [InlineData(0, 1, "1")]
    [InlineData(3, 4, "4")]
    [InlineData(4, 5, "1")]
    [InlineData(6, 7, "3")]
    [InlineData(15, 16, "1")]
    public void StageCounterMapsToLevelAndScene(int counter, int level, string scene)
    {
        Play.Open("MainMenu");
        // The counter is set directly instead of by NextStage presses; no wait follows
        // Player.Press, so the prefs must be written during the press.
        StagesSelectionWithAnimation.Counter = counter;
        Player.Press("LevelButtonHandler.CityLevel_1");
        Assert.Equal(level, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal(scene, PlayerPrefs.GetString("LevelName"));
    }

    [Fact]
    public void StageWhosePreviousLevelIsNotCompletedChangesNothing()
    {
        var player = Play.Open("MainMenu");
        // Two NextStage presses select level 3, whose previous level is marked not completed here;
        // LevelSelected then stays at GetInt's default 0 and the level panel is still up a second
        // later.
        PlayerPrefs.SetInt("Level2Completed", 0);
        player.Do("press StagesSelectionWithAnimation.NextStage");
        player.Do("press StagesSelectionWithAnimation.NextStage");
        player.Do("press LevelButtonHandler.CityLevel_1");
        player.Do("wait 1");

        Assert.Equal(0, PlayerPrefs.GetInt("LevelSelected"));
        Assert.True(Play.Shown("LevelSelectionPanel"));
        Assert.False(Play.Shown("WeaponSelectionPanel"));
    }

    [Fact]
    public void WeaponSelectionSavesPrimaryThenSecondaryAndFadesToDifficulty()
    {
        var player = Play.Open("MainMenu");
        player.Do("press LevelButtonHandler.CityLevel_1");
        player.Do("wait 1");
        // From the opening weapon, Previous shows WeaponPreview7; confirming it with
        // SecondaryWeaponActive saves 7 as the primary and opens the secondary panel.
        player.Do("press Button_Which_Show_Weapon_OneByOne.PreviousButton");
        Assert.True(Play.Shown("WeaponPreview7"));
        player.Do("press Button_Which_Show_Weapon_OneByOne.SecondaryWeaponActive");
        Assert.Equal(7, PlayerPrefs.GetInt("WeaponSelectedIndex"));
        Assert.True(Play.Shown("SecondaryWeaponPanel"));

        // On the secondary panel one Next leads to weapon 1, which SelectButton saves before the
        // difficulty panel shows within a second.
        player.Do("press Button_Which_Show_Weapon_OneByOne.NextButton");
        player.Do("press Button_Which_Show_Weapon_OneByOne.SelectButton");
        var seen = player.Do("wait 1");

        Assert.Equal(1, PlayerPrefs.GetInt("SWeaponSelectedIndex"));
        Assert.Contains("shown Canvas/DifficultyPanel", seen);
    }

    [Fact]
    public void LockedWeaponShowsItsNoticeAndCannotBeConfirmed()
    {
        var player = Play.Open("MainMenu");
        // With no level completed, the weapon one Next past the opening one is locked.
        for (int level = 1; level <= 16; level++) PlayerPrefs.SetInt("Level" + level + "Completed", 0);
        player.Do("press LevelButtonHandler.CityLevel_1");
        player.Do("wait 1");

        // Stepping onto it records its notice naming level 3 and tints Thumbnail2 green.
        var seen = player.Do("press Button_Which_Show_Weapon_OneByOne.NextButton");
        Assert.Contains("text Canvas/WeaponSelectionPanel/PrimaryWeaponPanel/LockText: UNLOCK AT LEVEL 3", seen);
        Assert.Equal(Color.green, Play.Find("Thumbnail2").GetComponent<UnityEngine.UI.Image>().color);

        // Confirming the locked weapon changes nothing: the saved primary stays 0 and the
        // secondary panel stays closed.
        player.Do("press Button_Which_Show_Weapon_OneByOne.SecondaryWeaponActive");
        Assert.Equal(0, PlayerPrefs.GetInt("WeaponSelectedIndex"));
        Assert.False(Play.Shown("SecondaryWeaponPanel"));

        // Seven Next presses in all pass WeaponPreview3 and come round to WeaponPreview1, which
        // shows no notice.
        player.Do("press Button_Which_Show_Weapon_OneByOne.NextButton");
        Assert.True(Play.Shown("WeaponPreview3"));
        player.Do("press Button_Which_Show_Weapon_OneByOne.NextButton");
        player.Do("press Button_Which_Show_Weapon_OneByOne.NextButton");
        player.Do("press Button_Which_Show_Weapon_OneByOne.NextButton");
        player.Do("press Button_Which_Show_Weapon_OneByOne.NextButton");
        player.Do("press Button_Which_Show_Weapon_OneByOne.NextButton");
        player.Do("press Button_Which_Show_Weapon_OneByOne.NextButton");
        Assert.True(Play.Shown("WeaponPreview1"));
        Assert.False(Play.Shown("LockText"));
    }

    /// <summary>
    /// Each row pairs a completed level with the weapon it unlocks: level = 2 × (weapon − 1), so
    /// level 2 gives weapon 2 and level 14 weapon 8.
    /// </summary>
    [Theory]
    [InlineData(2, 2)]
    [InlineData(4, 3)]
    [InlineData(6, 4)]
    [InlineData(8, 5)]
    [InlineData(10, 6)]
    [InlineData(12, 7)]
    [InlineData(14, 8)]
    public void NextShowsNoLockOnAWeaponWhoseConfirmLevelIsCompleted(int level, int weapon)
    {
        // Only that level completed: stepping onto the weapon with Next shows no notice on either panel, and both
        // confirms take it.
        var player = Play.Open("MainMenu");
        // Every other level is marked not completed, so only the row's level can unlock anything.
        for (int l = 1; l <= 16; l++) PlayerPrefs.SetInt("Level" + l + "Completed", l == level ? 1 : 0);
        player.Do("press LevelButtonHandler.CityLevel_1");
        player.Do("wait 1");
        // The same Previous-then-Next step runs on the primary panel, then on the secondary one,
        // each ending with that panel's confirm.
        foreach (var confirm in new[] { "SecondaryWeaponActive", "SelectButton" })
        {
            player.Do("press Button_Which_Show_Weapon_OneByOne.PreviousButton");
            player.Do("press Button_Which_Show_Weapon_OneByOne.NextButton");
            Assert.True(Play.Shown("WeaponPreview" + weapon));
            // Scans every object rather than using Play.Shown, so that no active LockText on
            // either panel can pass unseen.
            Assert.DoesNotContain(Engine.Objects, g => g.name == "LockText" && g.activeInHierarchy);
            player.Do("press Button_Which_Show_Weapon_OneByOne." + confirm);
        }
        Assert.Equal(weapon, PlayerPrefs.GetInt("WeaponSelectedIndex"));
        Assert.Equal(weapon, PlayerPrefs.GetInt("SWeaponSelectedIndex"));
    }

    /// <summary>
    /// The difficulty button is pressed right after choosing level 2, with no wait: the same press
    /// saves Easy 0, Medium 1 or Hard 2, sets FirstTime to 1 and loads scene "2".
    /// </summary>
    [Theory]
    [InlineData("Easy", 0)]
    [InlineData("Medium", 1)]
    [InlineData("Hard", 2)]
    public void DifficultyIsSavedAndTheChosenLevelLoads(string button, int difficulty)
    {
        var player = Play.Open("MainMenu");
        player.Do("press StagesSelectionWithAnimation.NextStage");
        player.Do("press LevelButtonHandler.CityLevel_1");
        var seen = player.Do("press ButtonScript." + button);

        Assert.Equal(difficulty, PlayerPrefs.GetInt("DifficultyLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
        Assert.Contains("scene: 2", seen);
        Assert.Equal("2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingButtonsSaveDifficultyWithoutLoading()
    {
        // The _Setting variants only write DifficultyLevel; the active scene stays MainMenu.
        var player = Play.Open("MainMenu");
        player.Do("press ButtonScript.Hard_Setting");
        Assert.Equal(2, PlayerPrefs.GetInt("DifficultyLevel"));
        player.Do("press ButtonScript.Medium_Setting");
        Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel"));
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuPanelsUrlsQuitBackKeyAndUnpaidNoAds()
    {
        var player = Play.Open("MainMenu");
        // Quit shows its panel during the press, while Quit_No hides it only within the next
        // second; Quit_Yes records a quit.
        Assert.Contains("shown Canvas/QuitPanel", player.Do("press ButtonScript.Quit"));
        player.Do("press ButtonScript.Quit_No");
        Assert.Contains("hidden Canvas/QuitPanel", player.Do("wait 1"));
        Assert.Contains(player.Do("press ButtonScript.Quit_Yes"), l => l.StartsWith("quit"));

        player.Do("press ButtonScript.RateUsMenu");
        // Rating records the app's store page, hides the rate panel and stores UserRateIt = 1.
        var rated = player.Do("press ButtonScript.RateUsButton");
        Assert.Contains(rated, l => l.StartsWith("url: https://play.google.com/store/apps/details?id="));
        Assert.Contains("hidden Canvas/RateUsPanel", rated);
        Assert.Equal(1, PlayerPrefs.GetInt("UserRateIt"));

        var store = player.Do("press ButtonScript.VisitStorePanel");
        Assert.Contains("shown Canvas/StorePanel", store);
        // The store panel's Yes records the developer page.
        Assert.Contains(player.Do("press ButtonScript.Yes_VisitStore"), l => l.StartsWith("url: https://play.google.com/store/apps/developer"));

        // The purchase comes back unpaid, so neither ad-removal key is set to 1.
        Assert.Contains("ad: purchase no_ads: unpaid", player.Do("press ButtonScript.NoAds"));
        Assert.NotEqual(1, PlayerPrefs.GetInt("RemoveADDS"));
        Assert.NotEqual(1, PlayerPrefs.GetInt("RemoveAds"));

        // Escape on the menu records a load of the Loading scene.
        Assert.Contains("scene Loading", player.Do("key Escape"));
    }

    [Fact]
    public void MenuAsksForAdsThroughTheStandIns()
    {
        // Opening the menu alone records a StartApp ad load and a Unity Ads initialization.
        Play.Open("MainMenu");
        Assert.Contains("ad: StartApp loadAd", Engine.Records);
        Assert.Contains("ad: Unity Ads Initialize YOUR_UNITY_ADS_GAME_ID", Engine.Records);
    }
}

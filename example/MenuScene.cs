/*
 * Builds the two menu scenes from code. Loading makes a canvas with a loading label. MainMenu lays
 * out the level, weapon, difficulty and loading panels and the store, rate, quit, setting and
 * armor panels, then hands them to CanvasPanelHandler and ButtonScript on the MenuManager object.
 * FadeCanvas links chain the level panel to the weapon panel and that to the difficulty panel.
 * WeaponScreen fills the primary and secondary weapon panels.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scenes: Loading (the splash the back key returns to) and MainMenu (stage carousel, weapon selection,
/// difficulty choice, store, rate us, quit and settings panels).
/// </summary>
public static class MenuScene
{
    public static void Loading()
    {
        var canvas = Build.Obj("Canvas");
        canvas.AddComponent<Canvas>();
        Build.Label("LoadingText", Build.Ui("LoadingPanel", canvas), "Loading...");
        // Each of the two scenes gets its own StartApp object carrying StartAppBackPlugin.
        Build.Obj("StartApp").AddComponent<StartAppBackPlugin>();
    }

    public static void MainMenu()
    {
        var canvas = Build.Obj("Canvas");
        canvas.AddComponent<Canvas>();
        var menu = Build.Obj("MenuManager", canvas);
        var sounds = Build.Clips(menu.AddComponent<SoundEffectsHelper>());
        sounds.audioSource = Build.Source(menu, null);
        Build.Obj("StartApp").AddComponent<StartAppBackPlugin>();

        // Stage carousel: the level panel fades into the weapon panel.
        var levelPanel = Build.Ui("LevelSelectionPanel", canvas);
        levelPanel.AddComponent<CanvasGroup>();
        var stages = Build.Obj("StageCarousel", levelPanel).AddComponent<StagesSelectionWithAnimation>();
        stages.StageText = Build.Label("StageText", levelPanel);
        var levels = Build.Obj("CityButton", levelPanel).AddComponent<LevelButtonHandler>();
        levels.Level_Panel = levelPanel;
        // The menu has no level buttons; PausePanel and MiniMapObj below likewise get empty
        // arrays.
        levels.Buttons = new GameObject[0];
        levels.LoadingPanels = new[] { Build.Ui("LevelLoadingPanel", canvas, false) };

        // Weapon selection: the primary panel, then the secondary panel; then it fades into the difficulty panel.
        var weaponPanel = Build.Ui("WeaponSelectionPanel", canvas, false);
        weaponPanel.AddComponent<CanvasGroup>();
        // The eight previews hang from a root object outside the canvas and are shared by both
        // weapon screens.
        var previews = Build.Obj("WeaponShowcase");
        var weapons = new GameObject[8];
        for (int i = 0; i < 8; i++) weapons[i] = Build.Obj("WeaponPreview" + (i + 1), previews, false);
        var primary = Build.Ui("PrimaryWeaponPanel", weaponPanel);
        var secondary = Build.Ui("SecondaryWeaponPanel", weaponPanel, false);
        // The primary screen gets the secondary panel as SecondaryWeapon; the secondary screen
        // gets null there.
        WeaponScreen(primary, weapons, secondary);
        WeaponScreen(secondary, weapons, null);

        var difficultyPanel = Build.Ui("DifficultyPanel", canvas, false);
        var loading = Build.Ui("DifficultyLoadingPanel", canvas, false);
        Build.Label("LoadingText", loading, "Loading...");

        levelPanel.AddComponent<FadeCanvas>().NextPanel = weaponPanel;
        weaponPanel.AddComponent<FadeCanvas>().NextPanel = difficultyPanel;

        var panels = menu.AddComponent<CanvasPanelHandler>();
        panels.LevelSelection = levelPanel;
        panels.PrimaryWeapon = primary;
        panels.WeaponSelection = weaponPanel;
        // The difficulty loading panel goes both to CanvasPanelHandler and, below, to
        // ButtonScript.LoadingPanel.
        panels.DifficultyLevelLoading = loading;

        var buttons = menu.AddComponent<ButtonScript>();
        buttons.PausePanel = new GameObject[0];
        buttons.MiniMapObj = new GameObject[0];
        buttons.StorePanel = Build.Ui("StorePanel", canvas, false);
        buttons.RateUsPanel = Build.Ui("RateUsPanel", canvas, false);
        buttons.QuitPanel = Build.Ui("QuitPanel", canvas, false);
        buttons.SettingPanel = Build.Ui("SettingPanel", canvas, false);
        buttons.HelmetAndArmorPanel = Build.Ui("HelmetAndArmorPanel", canvas, false);
        // Only the store, rate-us and quit panels get the On and Of panel animations, each 0.5;
        // the setting and armor panels get none.
        foreach (var p in new[] { buttons.StorePanel, buttons.RateUsPanel, buttons.QuitPanel })
            Build.Anim(p, ("ChildMainPanelOn", 0.5f), ("ChildMainPanelOf", 0.5f));
        buttons.LoadingPanel = loading;
    }

    /// <summary>One weapon panel: thumbnails, the lock notice and the confirm button that carries the screen's logic.</summary>
    static void WeaponScreen(GameObject panel, GameObject[] previews, GameObject next)
    {
        // Each panel gets eight thumbnails, Thumbnail1 to Thumbnail8, matching the eight previews
        // by index.
        var thumbs = new GameObject[8];
        for (int i = 0; i < 8; i++) thumbs[i] = Build.Ui("Thumbnail" + (i + 1), panel);
        var lockText = Build.Label("LockText", panel);
        var screen = Build.Ui("ConfirmButton", panel).AddComponent<Button_Which_Show_Weapon_OneByOne>();
        screen.Weapon = previews;
        screen.ButtonWeaponObj = thumbs;
        screen.WeaponInHand = new GameObject[0];
        screen.WeaponIk = new GameObject[0];
        // LockText takes the label's GameObject, not the label itself.
        screen.LockText = lockText.gameObject;
        screen.SecondaryWeapon = next;
    }
}

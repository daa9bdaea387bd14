using UnityEngine;
using UnityEngine.UI;
using B = Build;

/// <summary>
/// The gameplay canvas: the control buttons (ButtonController, FireButton), the HUD, the objective and end panels
/// (ButtonScript), the pre-level cutscene (DialogueHandling, TypeWriterEffect) and the tutorial's text and hints.
/// </summary>
public static partial class LevelScene
{
    /// <summary>A UI button; the tutorial's highlighted buttons also carry an Animator.</summary>
    static GameObject Button(string name, GameObject parent, bool tutorial = false, bool active = true, string sprite = null)
    {
        var g = B.Ui(name, parent, active, sprite);
        g.AddComponent<Button>();
        if (tutorial) g.AddComponent<Animator>();
        return g;
    }

    static void Ui(Parts p)
    {
        var canvas = p.Canvas = B.Obj("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<GraphicRaycaster>();

        // The touch stick and drag pad (Control Freak 2) live on their own canvas, which the cutscene fades out.
        p.ControlFreak = B.Obj("ControlFreakCanvas");
        p.ControlFreak.AddComponent<Canvas>();
        p.ControlFreak.AddComponent<GraphicRaycaster>();
        p.ControlFreak.AddComponent<CanvasGroup>();
        B.Ui("Joystick", p.ControlFreak);
        B.Ui("TouchPad", p.ControlFreak);
        p.MiniMap = B.Obj("MiniMapCanvas2D");
        p.MiniMap.AddComponent<Canvas>();
        p.MiniMap.AddComponent<CanvasGroup>();
        B.Ui("MiniMap", p.MiniMap);

        Controls(p);
        Panels(p);
        Cutscene(p);
        Tutorial(p);
    }

    /// <summary>The HUD and the buttons of ButtonController, hidden while the cutscene runs.</summary>
    static void Controls(Parts p)
    {
        var c = p.Controls = B.Obj("Controls", p.Canvas);
        var health = B.Ui("HealthBar", c);
        health.GetComponent<Image>().type = Image.Type.Filled;
        p.Player.GetComponent<PlayerHealth>().HealthBar = health.GetComponent<Image>();
        var weaponText = B.Label("WeaponText", c).gameObject;
        // One icon a weapon, named by its weaponID.
        var weaponIcons = B.Obj("WeaponIcon", c);
        foreach (var id in WeaponIds) B.Ui(id, weaponIcons, false, id + "_Icon");
        var enemiesLeft = B.Obj("EnemiesLeft", c, false);
        p.EnemiesLeft = B.Label("Count", enemiesLeft);
        var shooting = p.Player.GetComponent<HandleShooting>();
        shooting.CanvasWeaponText = weaponText;
        shooting.CanvasWeaponImage = weaponIcons;
        shooting.HeadShootObj = B.Label("HeadShot", c, "HEADSHOT", false).gameObject;
        var weapons = p.Player.GetComponent<WeaponManager>();
        weapons.CanvasWeaponText = weaponText;
        weapons.CanvasWeaponImage = weaponIcons;

        var fire = Button("FireButton", c, true);
        fire.AddComponent<FireButton>();
        B.Wire(Button("ReloadButton", c), shooting.ReloadButton);
        var twoGun = Button("TwoGunButton", c, true);
        var jump = Button("JumpButton", c, true);
        var next = Button("SwitchButton", c, true);
        // Not under Controls: the cutscene's restore loop needs it active in the hierarchy as soon as it is switched on.
        p.DogAttackButton = Button("DogAttackButton", p.Canvas, true, false);
        p.DogSight.DogAttackButton = p.DogAttackButton;
        var time = Button("TimeButton", c, true);
        B.Label("Charges", time, "2");
        B.Ui("Fill", time, false).GetComponent<Image>().type = Image.Type.Filled;
        var run = Button("RunButton", c, true, true, "Run");
        var getUp = Button("GetUpButton", c, true, false);
        var zoom = Button("ZoomButton", c, true, true, "ZoomIn");
        var bomb = Button("BombButton", c);
        var watchAd = Button("WatchAdButton", c);
        Button("PauseButton", c);
        var setting = Button("SettingButton", c, false, true, "SettingDefault");
        var drawer = B.Ui("SettingDrawer", c);
        B.Anim(drawer, ("SettingOn", 1f), ("SettingOf", 1f));
        // Step order of TutorialHandling.TutorialObjs 2-10 (0 and 1 are its hints).
        p.TutorialButtons = new[] { fire, twoGun, jump, next, p.DogAttackButton, time, run, getUp, zoom };

        var b = p.Buttons = p.Canvas.AddComponent<ButtonController>();
        b.AutoTargetHandling = p.AutoTarget;
        b.DefaultTexture = setting.GetComponent<Image>().sprite;
        b.ClickTexture = B.Sprite("SettingClick");
        b.SettingSliderButton = setting;
        b.SettingPanel = drawer;
        b.JumpButtonObj = jump;
        b.GetUpButtonObj = getUp;
        b.TwoGunButtonObj = twoGun;
        b.CameraObj = p.Camera;
        b.WatchAddButtonObj = watchAd;
        b.BombBlastButtonObj = bomb;
        b.TimeButtonObj = time;
        b.RunButtonObj = run;
        b.CameraZoomCollider = p.ZoomCollider;
        b.ZoomButtonObj = zoom;
        b.TutorialObj = new GameObject[0];
        b.Dog = p.Dog;
        b.Forword = B.Sprite("Forward");
        b.Back = B.Sprite("Back");
        b.Left = B.Sprite("Left");
        b.Right = B.Sprite("Right");
        b.RunTexture = run.GetComponent<Image>().sprite;
        b.WalkTexture = B.Sprite("Walk");
        b.ZoomIn = zoom.GetComponent<Image>().sprite;
        b.ZoomOut = B.Sprite("ZoomOut");
        B.Wire(twoGun, b.SecondGunButton);
        B.Wire(jump, b.JumpButton);
        B.Wire(next, b.NextButton);
        B.Wire(p.DogAttackButton, p.DogSight.DogAttack);
        B.Wire(time, b.TimeButton);
        B.Wire(run, b.RunButton);
        B.Wire(getUp, b.GetUpButton);
        B.Wire(zoom, b.ZoomButton);
        B.Wire(bomb, b.BlastBomb);
        B.Wire(watchAd, b.WatchAddButton);
        B.Wire(setting, b.SettingSlider);

        // Objective markers (Level_n's AllObjectivesCompletes) stay under an always active parent.
        var markers = B.Obj("Objectives", p.Canvas);
        p.OfficerDown = B.Label("OfficerDown", markers, "Officer eliminated", false).gameObject;
        p.PointReached = B.Label("PointReached", markers, "Extraction point reached", false).gameObject;
        p.TruckDestroyed = B.Label("TruckDestroyed", markers, "Fuel truck destroyed", false).gameObject;
    }

    /// <summary>The objective panel (EnemyCount) and the end and pause panels (ButtonScript).</summary>
    static void Panels(Parts p)
    {
        // EnemyCount shows child 1 of this object and its parent's parent, the panel.
        var objective = B.Ui("ObjectivePanel", p.Canvas, false);
        p.KillAllObjective = B.Obj("KillAllEnemies", B.Obj("List", objective));
        B.Label("Task", p.KillAllObjective, "Kill all enemies");
        B.Label("Done", p.KillAllObjective, "Completed", false);

        var s = p.Canvas.AddComponent<ButtonScript>();
        var pause = B.Ui("PausePanel", p.Canvas, false);
        B.Label("Title", pause, "Paused");
        s.PausePanel = new[] { pause };
        s.LevelCompletePanel = B.Ui("LevelCompletePanel", p.Canvas, false);
        B.Label("Title", s.LevelCompletePanel, "Level Complete");
        s.GameOverPanel = B.Ui("GameOverPanel", p.Canvas, false);
        B.Label("Title", s.GameOverPanel, "Game Over");
        s.LoadingPanel = B.Ui("LoadingPanel", p.Canvas, false);
        B.Label("Title", s.LoadingPanel, "Loading...");
        s.WatchAddButton = p.Buttons.WatchAddButtonObj;
        s.MiniMapObj = new[] { p.MiniMap };
    }

    /// <summary>
    /// Cutscene > Dialogue > DialogueBox (DialogueHandling, TypeWriterEffect), whose child 0 is the dialogue panel;
    /// NextButton ends by hiding Cutscene, its parent's parent. The cutscene camera moves one position per line.
    /// </summary>
    static void Cutscene(Parts p)
    {
        var cutscene = B.Obj("Cutscene", p.Canvas);
        var box = B.Obj("DialogueBox", B.Obj("Dialogue", cutscene));
        var panel = B.Ui("DialoguePanel", box);
        var portrait = B.Ui("Portrait", panel, true, "Commander");
        B.Anim(portrait, ("ImageOn", 0.5f), ("ImageOff", 0.5f));
        var heading = B.Label("Heading", panel, "Commander").gameObject;
        B.Anim(heading, ("HeadingOn", 0.5f), ("HeadingOff", 0.5f));
        var text = B.Label("DialogueText", panel).gameObject;
        text.AddComponent<Localize>();
        var next = Button("NextButton", panel, false, false);
        B.Anim(next, ("NextOn", 0.5f), ("NextOff", 0.5f));
        B.Label("Label", next, "Next").gameObject.AddComponent<Localize>();

        // A scene file holds one line count; the level's own count (3 lines on levels 3, 4, 5 and 11) is taken here.
        int level = PlayerPrefs.GetInt("LevelSelected");
        int lines = level == 3 || level == 4 || level == 5 || level == 11 ? 3 : 2;
        var camera = B.Obj("CutsceneCamera", cutscene);
        camera.AddComponent<Camera>();
        var positions = new Transform[lines];
        for (int i = 0; i < lines; i++)
        {
            positions[i] = B.Obj("CameraPoint" + (i + 1), cutscene, new Vector3(4 * i, 3, -6)).transform;
            positions[i].rotation = Quaternion.Euler(15, -20 * i, 0);
        }
        camera.AddComponent<CameraPositioningAccordingToDialogue>().Positions = positions;

        box.AddComponent<TypeWriterEffect>().delay = 0.05f;
        var d = box.AddComponent<DialogueHandling>();
        B.Wire(next, d.NextButton);
        d.ImageObj = portrait;
        d.TextObj = text;
        d.NextButtonObj = next;
        d.HeadingObj = heading;
        d.CameraObjPos = camera;
        d.ControlFreakCanvas = p.ControlFreak;
        d.Text = new string[lines];
        // The dog button comes first: the restore loop reads its Image right after switching the first entry back on.
        d.ObjectWhichYouWantToDisable = new[] { p.DogAttackButton, p.Controls, p.MiniMap };
        d.OkTexture = B.Sprite("Ok");
        d.Everything = -1;
        d.Nothing = 0;
        d.Loading = B.Ui("IntroLoadingPanel", p.Canvas);
        B.Label("Title", d.Loading, "Loading...");
    }

    /// <summary>The tutorial's panel (TutorialHandling.ParentTutorialObj): its typed text and two hint animations.</summary>
    static void Tutorial(Parts p)
    {
        p.TutorialPanel = B.Ui("TutorialPanel", p.Canvas, false);
        p.TutorialText = B.Label("TutorialText", p.TutorialPanel).gameObject;
        p.TutorialText.AddComponent<TypeWriterEffect>().delay = 0.05f;
        B.Source(p.TutorialText, "Typing").enabled = false;
        p.TutorialHints = new[] { B.Ui("JoystickHint", p.TutorialPanel, false), B.Ui("PointingHand", p.TutorialPanel, false) };
        foreach (var hint in p.TutorialHints) hint.AddComponent<Animator>();
    }
}

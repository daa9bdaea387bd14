using UnityEngine;
using B = Build;

/// <summary>
/// A level scene ("1" to "4", all four composed alike): the managers, the player with its weapons, camera rig and dog,
/// the gameplay canvas, the four environments and the sixteen Level_n objects, of which TempGameManager keeps the one
/// that PlayerPrefs "LevelSelected" names.
/// </summary>
public static partial class LevelScene
{
    // Layers the code tests. Trigger volumes sit on Ignore Raycast (2), which no shot or sight mask holds.
    const int Triggers = 2, PlayerLayer = 11, DogLayer = 12, EnemyLayer = 15, ExplosiveLayer = 26, OperatorLayer = 28;

    // The player's shots hit everything but triggers, the player and the dog.
    const int ShotMask = ~((1 << Triggers) | (1 << PlayerLayer) | (1 << DogLayer));

    // What enemy sight and shots may hit: walls (0) and the player.
    const int EnemySightMask = (1 << 0) | (1 << PlayerLayer);

    /// <summary>The objects the parts of the scene hand to each other while it is composed.</summary>
    class Parts
    {
        public GameObject PlayerSetup, Player, Rig, Camera, ZoomCollider, AutoTarget, Dog, CameraTarget;
        public DogSigth DogSight;
        public GameObject Canvas, Controls, ControlFreak, MiniMap, DogAttackButton;
        public GameObject KillAllObjective, OfficerDown, PointReached, TruckDestroyed, TutorialPanel, TutorialText;
        public UnityEngine.UI.Text EnemiesLeft;
        public GameObject[] TutorialButtons, TutorialHints;
        public ButtonController Buttons;
        public System.Collections.Generic.List<GameObject> Bombs = new System.Collections.Generic.List<GameObject>();
        public GameObject[] Levels = new GameObject[16];
        public GameObject[] Envs = new GameObject[4];
    }

    public static void Build(string sceneName)
    {
        var p = new Parts();
        Managers();
        Player(p);
        Ui(p);
        World(p);
        Manager(p);
        p.Buttons.Bombs = p.Bombs.ToArray();
    }

    /// <summary>Sounds and effects every level uses.</summary>
    static void Managers()
    {
        var sound = B.Obj("SoundManager");
        var effects = B.Clips(sound.AddComponent<SoundEffectsHelper>());
        effects.audioSource = B.Source(sound, null);
        var slow = sound.AddComponent<SlowMotionSoundEffect>();
        slow.SlowStartSound = B.Source(B.Obj("SlowStart", sound), "SlowStart", 2f);
        slow.SlowEndSound = B.Source(B.Obj("SlowEnd", sound), "SlowEnd", 2f);
        sound.AddComponent<GettingAllTheAudioclips>();

        var fx = B.Obj("Effects");
        var weaponEffects = fx.AddComponent<WeaponEffects>();
        weaponEffects.Explosion = Engine.Prefab("Explosion");
        weaponEffects.Impact = Engine.Prefab("BulletImpact");
        weaponEffects.ExplosionSound = B.Clip("Explosion", 2f);
    }

    /// <summary>TempGameManager and the level bookkeeping, on one object.</summary>
    static void Manager(Parts p)
    {
        var g = B.Obj("GameManager");
        g.AddComponent<GameManager>();
        g.AddComponent<GameOverAndCompleteHandler>();
        var enemies = B.Obj("EnemiesManager").AddComponent<EnemiesManager>();
        enemies.dog = p.Dog.GetComponent<DogScript>();
        enemies.dogSight = p.DogSight;

        var m = g.AddComponent<TempGameManager>();
        m.Control = p.Player;
        m.cameraObj = p.Rig;
        m.MainCameraObj = p.Camera;
        m.Level_1 = p.Levels[0]; m.Level_2 = p.Levels[1]; m.Level_3 = p.Levels[2]; m.Level_4 = p.Levels[3];
        m.Level_5 = p.Levels[4]; m.Level_6 = p.Levels[5]; m.Level_7 = p.Levels[6]; m.Level_8 = p.Levels[7];
        m.Level_9 = p.Levels[8]; m.Level_10 = p.Levels[9]; m.Level_11 = p.Levels[10]; m.Level_12 = p.Levels[11];
        m.Level_13 = p.Levels[12]; m.Level_14 = p.Levels[13]; m.Level_15 = p.Levels[14]; m.Level_16 = p.Levels[15];
        m.Player_Positions_AcordToLevel = new Vector3[16];
        for (int i = 0; i < 16; i++) m.Player_Positions_AcordToLevel[i] = Start(i + 1);
        m.Skybox_According_To_Level = new Material[4];
        for (int i = 0; i < 4; i++) m.Skybox_According_To_Level[i] = B.Material("Skybox_Env" + (i + 1));
        m.Env1 = p.Envs[0]; m.Env2 = p.Envs[1]; m.Env3 = p.Envs[2]; m.Env4 = p.Envs[3];
        m.PlayerControls = new[] { p.Controls };
    }

    /// <summary>
    /// Where level n starts. Levels cycle through Env1..Env4; Env1's ground lies at -13.198 (the tutorial puts the player
    /// at (-117, -13.198, 69.69)), the others at 0. Level 2 starts at the origin, the rest far apart.
    /// </summary>
    static Vector3 Start(int level)
    {
        if (level == 1) return new Vector3(-117, -13.198f, 60);
        if (level == 2) return Vector3.zero;
        return new Vector3(300 * level, Env(level) == 1 ? -13.198f : 0, 0);
    }

    // Levels 1-15 cycle Env1..Env4; level 16 is back on Env1.
    static int Env(int level) => level == 16 ? 1 : (level - 1) % 4 + 1;
}

using UnityEngine;
using UnityEngine.AI;
using B = Build;

/// <summary>
/// The four environments and the sixteen Level_n objects. Levels 1 and 2 hold an outpost (enemies, an officer to kill,
/// an extraction point, a bomb with a crate and a jeep beside it, an explosive fuel tank, a turret, cover, a point of
/// interest, a weapon pickup and props); level 1 adds the tutorial, the enemy its dog step brings in and a sentry on a
/// tower. Level 4 holds a fuel truck to destroy and an extraction point. The other levels hold one guard each.
/// </summary>
public static partial class LevelScene
{
    static void World(Parts p)
    {
        // Only the chosen environment and level are switched on (TempGameManager); all start off.
        for (int i = 0; i < 4; i++)
        {
            p.Envs[i] = B.Obj("Env" + (i + 1), null, false);
            B.Obj("Terrain", p.Envs[i]);
        }
        for (int n = 1; n <= 16; n++)
        {
            var level = p.Levels[n - 1] = B.Obj("Level_" + n, null, false);
            var start = Start(n);
            if (n == 1)
            {
                // The tutorial plays at the start; the outpost lies beyond the enemies' reach from there.
                var enemies = Outpost(p, level, start + new Vector3(30, 0, 60));
                TutorialLevel(p, level, enemies);
            }
            else if (n == 2)
                Outpost(p, level, start);
            else if (n == 4)
                Depot(p, level, start);
            else
            {
                // A guard with his back to the start: killing him ends the level (no other objective).
                var enemies = Enemies(p, level, new GameObject[0], null);
                Enemy("Guard", enemies, start + new Vector3(0, 0, 15), 0);
            }
        }
    }

    /// <summary>
    /// The level's enemy group: each direct child is one enemy (EnemyCount counts them, EnemyAI_Optimization ticks
    /// them, DisableEnemies pauses them when the cutscene ends).
    /// </summary>
    static GameObject Enemies(Parts p, GameObject level, GameObject[] objectives, GameObject collisionPoint)
    {
        var g = B.Obj("Enemies", level);
        var count = g.AddComponent<EnemyCount>();
        count.ObjectiveKillAllEnemies = p.KillAllObjective;
        count.KillAllEnemies = true;
        count.EnemyLeft = p.EnemiesLeft;
        count.AllObjectivesCompletes = objectives;
        count.CollisionPoint = collisionPoint;
        g.AddComponent<EnemyAI_Optimization>();
        g.AddComponent<DisableEnemies>();
        return g;
    }

    static GameObject Enemy(string name, GameObject parent, Vector3 position, float yaw, params Transform[] patrol)
    {
        var e = B.Obj(name, parent, position);
        e.transform.rotation = Quaternion.Euler(0, yaw, 0);
        e.layer = EnemyLayer;
        e.AddComponent<CharacterStats>().team = 1;
        e.AddComponent<UnitControl>();
        // EnemyAI brings its four behaviours along (RequireComponent).
        e.AddComponent<EnemyAI>().excludeLayers = EnemySightMask;
        e.GetComponent<CommonBehavior>().patrolPoints = patrol;
        // 2% of the player's health bar a hit, a shot each half second.
        e.GetComponent<AttackBehavior>().damage = 2;
        e.AddComponent<Animator>().Play("Idle");
        e.AddComponent<NavMeshAgent>().stoppingDistance = 0.5f;
        B.Capsule(e, 0.5f, 2);
        e.AddComponent<bl_MiniMapItem>();
        e.AddComponent<HandleOffMeshLinks>();
        var sight = B.Obj("SightSphere", e);
        sight.layer = Triggers;
        Trigger(sight, 20);
        sight.AddComponent<EnemySightSphere>();
        B.Obj("DeadBody", e).AddComponent<POI_Deadbody>().poiType = POI_Base.POIType.deadbody;
        return e;
    }

    /// <summary>An object that swaps its Model child for its Destroyed child, with a box collider.</summary>
    static GameObject Breakable(string name, GameObject parent, Vector3 position, Vector3 size, out GameObject model, out GameObject destroyed)
    {
        var g = B.Obj(name, parent, position);
        model = B.Obj("Model", g);
        destroyed = B.Obj("Destroyed", g, false);
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.center = new Vector3(0, size.y / 2, 0);
        return g;
    }

    /// <summary>An extraction point, hidden until shown: reaching it (its trigger) marks PointReached.</summary>
    static GameObject ExtractionPoint(Parts p, GameObject objectives, string name, Vector3 at)
    {
        var point = B.Obj(name, objectives, at, false);
        point.layer = Triggers;
        var box = point.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(3, 2, 3);
        box.center = new Vector3(0, 1, 0);
        point.AddComponent<PointCollision>().ObjectiveComplete = p.PointReached;
        return point;
    }

    /// <summary>
    /// Level 4's supply depot: a fuel truck straight ahead (a Tanker: shooting it completes the depot objective and
    /// shows the extraction point behind the start), and a guard out by the depot.
    /// </summary>
    static void Depot(Parts p, GameObject level, Vector3 o)
    {
        var objectives = B.Obj("Objectives", level);
        var extraction = ExtractionPoint(p, objectives, "Extraction", o + new Vector3(0, 0, -8));
        // The objective being worked on (PointCollision.Instance) while the truck stands; its Next is the extraction.
        var depot = B.Obj("Depot", objectives, o + new Vector3(0, 0, 40)).AddComponent<PointCollision>();
        depot.Next = extraction;
        depot.ObjectiveComplete = p.TruckDestroyed;

        var truck = Breakable("FuelTruck", level, o + new Vector3(0, 0, 12), new Vector3(2.5f, 2.5f, 5), out var model, out var wreck);
        var destroy = truck.AddComponent<ModelDestroy>();
        destroy.Tanker = true;
        destroy.Model = model;
        destroy.DestroyedModel = wreck;

        var enemies = Enemies(p, level, new[] { p.TruckDestroyed, p.PointReached }, null);
        Enemy("Guard", enemies, o + new Vector3(30, 0, 40), 0);
    }

    /// <summary>The outpost of levels 1 and 2, laid out from o with the player coming from o looking along +z.</summary>
    static GameObject Outpost(Parts p, GameObject level, Vector3 o)
    {
        // Objectives: kill the officer and reach the extraction point, which shows once an objective check fails.
        var objectives = B.Obj("Objectives", level);
        var point = ExtractionPoint(p, objectives, "CollisionPoint", o + new Vector3(0, 0, -10));
        var goals = new[] { p.OfficerDown, p.PointReached };

        var patrol = B.Obj("PatrolPoints", level);
        var a = B.Obj("A", patrol, o + new Vector3(4, 0, 30)).transform;
        var b = B.Obj("B", patrol, o + new Vector3(-8, 0, 30)).transform;
        // A gap on the patrol's way from A to B, crossed by an off-mesh link (HandleOffMeshLinks sets onAir).
        var link = B.Obj("Gap", patrol).AddComponent<OffMeshLink>();
        link.startTransform = B.Obj("Start", link.gameObject, o + new Vector3(0, 0, 30)).transform;
        link.endTransform = B.Obj("End", link.gameObject, o + new Vector3(-3, 0, 30)).transform;
        var enemies = Enemies(p, level, goals, point);
        // The guard has his back to the player's start, so nobody sees the player while the cutscene runs.
        Enemy("Guard", enemies, o + new Vector3(0, 0, 14), 0);
        Enemy("Patrol", enemies, o + new Vector3(4, 0, 30), 270, a, b);
        var officer = Enemy("Officer", enemies, o + new Vector3(-10, 0, 22), 180);
        officer.GetComponent<CharacterStats>().MainObjective = true;
        B.Obj("Objective", officer).AddComponent<PointCollision>().ObjectiveComplete = p.OfficerDown;
        B.Obj("Unconscious", officer).AddComponent<POI_Unconsious>().poiType = POI_Base.POIType.unconsious;
        Enemy("BombGuard", enemies, o + new Vector3(27, 0, 37), 180);

        // Low wall: the slot behind it (seen from the player) is where the officer takes cover.
        var cover = B.Obj("Cover", level, o + new Vector3(-8, 0, 16));
        var wall = cover.AddComponent<BoxCollider>();
        wall.size = new Vector3(3, 1, 0.5f);
        wall.center = new Vector3(0, 0.5f, 0);
        var slots = cover.AddComponent<CoverPosition>();
        slots.FrontPositions.Add(new CoverBase { positionObject = B.Obj("Front", cover, new Vector3(0.5f, 0, -1.2f)).transform });
        slots.BackPositions.Add(new CoverBase { positionObject = B.Obj("Back", cover, new Vector3(-0.5f, 0, 1.2f)).transform });

        // Enemies inside it go on alert toward it as the level starts.
        var alarm = B.Obj("AlarmPOI", level, o + new Vector3(-10, 0, 22));
        alarm.layer = Triggers;
        Trigger(alarm, 4);
        alarm.AddComponent<PointOfInterest>().createPointOfInterest = true;

        // The bomb, with a crate, a jeep and its driver inside its 5-unit blast.
        var bomb = B.Obj("Bomb", level, o + new Vector3(25, 0, 35));
        p.Bombs.Add(bomb);
        var crate = Breakable("Crate", level, o + new Vector3(24, 0, 33), Vector3.one, out var crateModel, out var crateWreck);
        var crateDestroy = crate.AddComponent<ModelDestroy>();
        crateDestroy.Model = crateModel;
        crateDestroy.DestroyedModel = crateWreck;
        var jeep = Breakable("Jeep", level, o + new Vector3(22, 0, 36), new Vector3(2, 1.5f, 4), out var jeepModel, out var jeepWreck);
        var tank = jeep.AddComponent<DestroyTank>();
        tank.Model = jeepModel;
        tank.DestroyedModel = jeepWreck;
        var driver = B.Obj("Driver", jeep, new Vector3(-0.5f, 0.5f, 0.5f));
        driver.AddComponent<CapsuleCollider>().radius = 0.3f;
        driver.AddComponent<Animator>().Play("Drive");
        driver.AddComponent<RagdollEnable>();
        var engine = jeep.AddComponent<AudioHandlingScript>();
        engine.IdleEngine = B.Source(B.Obj("IdleEngine", jeep), "IdleEngine");
        engine.RunningEngine = B.Source(B.Obj("RunningEngine", jeep), "RunningEngine");
        engine.Shoot = B.Source(B.Obj("Shoot", jeep), "JeepGun");
        engine.Brakes = B.Source(B.Obj("Brakes", jeep), "Brakes");

        // An explosive fuel tank: its body on layer 26; TankerCount counts the children of Tankers.
        var tankers = B.Obj("Tankers", level);
        tankers.AddComponent<TankerCount>();
        var fuel = B.Obj("FuelTank", tankers, o + new Vector3(25, 0, 0));
        var fuelModel = B.Obj("Model", fuel);
        fuelModel.layer = ExplosiveLayer;
        var fuelBox = fuelModel.AddComponent<BoxCollider>();
        fuelBox.size = new Vector3(2, 2, 4);
        fuelBox.center = new Vector3(0, 1, 0);
        var fuelDestroy = fuel.AddComponent<ModelDestroy>();
        fuelDestroy.Model = fuelModel;
        fuelDestroy.DestroyedModel = B.Obj("Destroyed", fuel, false);

        // A turret whose operator counts for EnemyCount1. The operator's health starts at 0 so the player's shot
        // reaches HandleShooting's turret-operator (layer 28) branch: a living CharacterStats is taken by its
        // first branch, which needs an EnemyAI.
        var turrets = B.Obj("Turrets", level);
        var turretCount = turrets.AddComponent<EnemyCount1>();
        turretCount.ObjectiveKillAllEnemies = p.KillAllObjective;
        turretCount.KillAllEnemies = true;
        turretCount.AllObjectivesCompletes = goals;
        var turret = B.Obj("Turret", turrets, o + new Vector3(-25, 0, 30));
        turret.transform.rotation = Quaternion.Euler(0, 135, 0);
        var turretBox = turret.AddComponent<BoxCollider>();
        turretBox.size = new Vector3(1.5f, 1, 1.5f);
        turretBox.center = new Vector3(0, 0.5f, 0);
        turret.AddComponent<Turret>().FireSound = B.Source(turret, "TurretFire", 0.3f);
        var operatorObj = B.Obj("Operator", B.Obj("Mount", turret, new Vector3(0, 1, 0)), new Vector3(0, 0, -0.8f));
        operatorObj.layer = OperatorLayer;
        B.Capsule(operatorObj, 0.4f, 1.8f);
        var operatorStats = operatorObj.AddComponent<CharacterStats>();
        operatorStats.team = 1;
        operatorStats.health = 0;
        operatorObj.AddComponent<Animator>();
        operatorObj.AddComponent<RagdollEnable>();

        // A pistol on the ground: walking over it adds Weapons[1] as the third slot. EquibWeapon switches to slot
        // WeaponIndex (the primary's slot 1) and asks for the next weapon, which is the one just added.
        var pickup = B.Obj("WeaponPickup", level, o + new Vector3(-4, 0, 0));
        pickup.layer = Triggers;
        Trigger(pickup, 1);
        pickup.AddComponent<EquibWeapon>().WeaponIndex = 1;
        pickup.AddComponent<bl_MiniMapItem>();

        // Props far from the start are switched off when the level begins; lamps toggled by their renderers.
        var props = B.Obj("Props", level);
        B.Obj("NearCrate", props, o + new Vector3(2, 0, 5)).AddComponent<MeshRenderer>();
        B.Obj("FarTower", props, o + new Vector3(0, 0, 120)).AddComponent<MeshRenderer>();
        props.AddComponent<DeativateObjWhichIsNotCloserToPlayer>();
        var lamps = B.Obj("Lamps", level);
        var lampRenderers = new MeshRenderer[2];
        for (int i = 0; i < 2; i++)
            lampRenderers[i] = B.Obj("Lamp" + (i + 1), lamps, o + new Vector3(-3 + 6 * i, 0, 8)).AddComponent<MeshRenderer>();
        var lampSwitch = lamps.AddComponent<ActivateDeactivateRenderers>();
        lampSwitch.meshRens = lampRenderers;
        // Ticked in the Inspector and saved with the scene: the lamps go dark on the first frame.
        lampSwitch.deActivate = true;
        return enemies;
    }

    /// <summary>
    /// Level 1's tutorial: TutorialHandling (with its Localize) and the enemy its dog step switches on in front of the
    /// spot it moves the player to, (-117, -13.198, 69.69); and the sentry above that spot.
    /// </summary>
    static void TutorialLevel(Parts p, GameObject level, GameObject enemies)
    {
        // The tutorial's shooting target stands straight ahead with its back turned, beyond the auto-target sight
        // (25), which would stop the free look the drag steps need; the dog step's enemy stays off until that step.
        Enemy("Target", enemies, Start(1) + new Vector3(0, 0, 30), 0);
        var target = Enemy("DogTarget", enemies, new Vector3(-117, -13.198f, 77), 180);
        target.SetActive(false);
        var tutorial = B.Obj("Tutorial", level);
        tutorial.AddComponent<Localize>();
        var t = tutorial.AddComponent<TutorialHandling>();
        t.ParentTutorialObj = p.TutorialPanel;
        t.TextObj = p.TutorialText;
        t.TutorialObjs = new GameObject[11];
        p.TutorialHints.CopyTo(t.TutorialObjs, 0);
        p.TutorialButtons.CopyTo(t.TutorialObjs, 2);
        t.Text = new string[11];
        t.EnemyForDogAttack = target;

        // A sentry on a watchtower 10 ahead of the start, a scene root (the headshot reads the CharacterStats on the
        // root of what it hits): his head sits on the crosshair when the camera is tilted fully up (45°) from the start.
        B.Obj("Tower", level, Start(1) + new Vector3(0, 0, 10)).AddComponent<MeshRenderer>();
        var sentry = B.Obj("Sentry", null, Start(1) + new Vector3(0, 9.9f, 10));
        sentry.transform.rotation = Quaternion.Euler(0, 180, 0);
        sentry.AddComponent<CharacterStats>().team = 1;
        sentry.AddComponent<bl_MiniMapItem>();
        var body = B.Obj("Body", sentry);
        body.layer = EnemyLayer;
        body.tag = "Flesh";
        B.Capsule(body, 0.3f, 1.2f);
        var head = B.Obj("mixamorig:Head", sentry, new Vector3(0, 1.6f, 0));
        head.layer = EnemyLayer;
        head.AddComponent<SphereCollider>().radius = 0.3f;
    }
}

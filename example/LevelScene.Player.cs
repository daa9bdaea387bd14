/*
 * Builds the player side of a level scene in code and stores the objects it makes in Parts p.
 * Player first creates the PlayerSetup root and the player, with its animator states, physics and
 * control components. It then calls Weapons, Rig and Dog, and last adds the trigger spheres and
 * the minimap camera. The order matters: Rig fetches the HandleShooting that Weapons added and
 * reads p.CameraTarget, Dog reads p.Player, and the DogSight set-up reads p.Dog, which Dog
 * assigns.
 */
using UnityEngine;
using UnityEngine.AI;
using B = Build;

/// <summary>The player with its weapons, the camera rig and the dog.</summary>
public static partial class LevelScene
{
    /// <summary>
    /// WeaponManager.Weapons by index: 0-7 the secondary picks (SWeaponSelectedIndex 1-8), 8 never picked,
    /// 9-16 the primary picks (WeaponSelectedIndex 2, 4, 5, 3, 7, 8, 6, 1 in that order).
    /// </summary>
    static readonly string[] WeaponIds =
    {
        "Colt", "Berreta", "DesertEagle", "FiveSen", "Sig", "M92", "Skorpion", "UZI", "Eagle",
        "AR15", "G36", "FNScar", "Mp5", "RPK", "Bozoka", "M3", "Ak47"
    };

    static void Player(Parts p)
    {
        // PlayerSetup is the shared root. The player goes under it here and the camera rig goes
        // under it in Rig, so the rig is the player's sibling and does not inherit the player's
        // transform.
        p.PlayerSetup = B.Obj("PlayerSetup");
        var player = p.Player = B.Obj("Player", p.PlayerSetup);
        player.tag = "Player";
        player.layer = PlayerLayer;

        // Child 0 is the model: OverridingGetUp lowers it while lying.
        var body = B.Obj("Body", player);
        var rightShoulder = B.Obj("RightShoulder", body, new Vector3(0.2f, 1.45f, 0));
        var leftShoulder = B.Obj("LeftShoulder", body, new Vector3(-0.2f, 1.45f, 0));
        // CameraTarget sits 1.5 above the player's origin and becomes FreeCameraLook.target in
        // Rig, so it must exist before Rig runs.
        p.CameraTarget = B.Obj("CameraTarget", player, new Vector3(0, 1.5f, 0));
        // PlayerBack, 1.5 behind the player, is passed to Dog and becomes DogScript.PlayerBack.
        var back = B.Obj("PlayerBack", player, new Vector3(0, 0, -1.5f));

        var anim = player.AddComponent<Animator>();
        // Locomotion is the starting state. Dive ends after 1 in Lying, which stays until the
        // GetUp trigger; GettingUp then returns to Locomotion after 1.5.
        anim.Play("Locomotion");
        anim.AddExit("Dive", 1f, "Lying");
        anim.AddTransition("Lying", "GetUp", "GettingUp");
        anim.AddExit("GettingUp", 1.5f, "Locomotion");
        anim.AddBehaviour("Lying", ScriptableObject.CreateInstance<OverridingGetUp>());
        anim.AddExit("Empty", 0.1f, "Locomotion");
        anim.AddExit("ChangeWeapon", 0.5f, "Locomotion");
        anim.AddExit("Pistol_Equip", 0.5f, "Locomotion");
        anim.AddExit("Pistol_UnEquip", 0.5f, "Locomotion");
        player.AddComponent<Rigidbody>().mass = 1;
        B.Capsule(player, 0.4f, 2);

        player.AddComponent<StateManager>();
        player.AddComponent<InputHandler>().Mobile = true;
        player.AddComponent<PlayerControl>().speed = 0.1f;
        player.AddComponent<AnimationControl>();
        var ik = player.AddComponent<IK_Handler_Player>();
        ik.RightShoulder = rightShoulder.transform;
        ik.LeftShoulder = leftShoulder.transform;
        var audio = player.AddComponent<CharacterAudioManager>();
        audio.effectsSource = B.Source(player, null);
        audio.effects = new[] { B.Clip("empty_gun", 0.2f) };
        player.AddComponent<PlayerHealth>().DeathSound = B.Source(player, "PlayerDie", 2f);
        player.AddComponent<CharacterStats>().team = 0;

        Weapons(p, player);
        Rig(p);
        Dog(p, back);

        // Trigger volumes around the player, on layer 2 so no shot or look ray stops at them.
        var dogSight = B.Obj("DogSight", player);
        dogSight.layer = Triggers;
        // The dog's sphere has radius 15 and the auto-target sphere has radius 25, so the
        // auto-target volume reaches farther from the player.
        Trigger(dogSight, 15);
        p.DogSight = dogSight.AddComponent<DogSigth>();
        p.DogSight.Dog = p.Dog;
        p.DogSight.PlayerSight = 60;
        p.AutoTarget = B.Obj("AutoTargetSight", player);
        p.AutoTarget.layer = Triggers;
        Trigger(p.AutoTarget, 25);
        p.AutoTarget.AddComponent<PlayerAutoTargetSight>();

        // The minimap camera is a root object 30 units up, so it takes none of the player's
        // rotation; CopyPosition gets the player as target with a lerpRate of 5.
        var miniMap = B.Obj("MiniMapCamera", null, new Vector3(0, 30, 0));
        miniMap.AddComponent<Camera>();
        var copy = miniMap.AddComponent<CopyPosition>();
        copy.target = player.transform;
        copy.lerpRate = 5;
    }

    /// <summary>
    /// Adds a trigger sphere of the given radius to g and returns it; the callers in this file
    /// ignore the return value.
    /// </summary>
    static SphereCollider Trigger(GameObject g, float radius)
    {
        var s = g.AddComponent<SphereCollider>();
        s.isTrigger = true;
        s.radius = radius;
        return s;
    }

    /// <summary>Seventeen weapons (every model hidden until switched to) and the shooting set-up.</summary>
    static void Weapons(Parts p, GameObject player)
    {
        var holder = B.Obj("Weapons", player, new Vector3(0.25f, 1.4f, 0.5f));
        // Aim holders: child 0 drives the right shoulder, child 1 the left.
        var aim = B.Obj("AimIK", holder);
        B.Obj("RightHandler", aim);
        B.Obj("LeftHandler", aim);
        var idle = B.Obj("IdleIK", holder);
        B.Obj("RightHandler", idle);
        B.Obj("LeftHandler", idle);
        // One casing prefab, given a Rigidbody once here, is shared by every weapon and by the
        // left pistols.
        var casing = Engine.Prefab("BulletCasing");
        casing.AddComponent<Rigidbody>();

        var manager = player.AddComponent<WeaponManager>();
        GameObject rocket = null;
        for (int i = 0; i < WeaponIds.Length; i++)
        {
            string id = WeaponIds[i];
            // pistol covers indices 0-8, so the never-picked Eagle at index 8 is set up as a
            // pistol too. Traced: i = 3 FiveSen fires every 0.3 for 20 damage, and i = 10 G36
            // fires every 0.15 for 25. i = 14 Bozoka holds 1 round and 1 spare, fires every 1.5
            // and does 100.
            bool pistol = i <= 8, bozoka = id == "Bozoka";
            var model = B.Obj(id, holder);
            var muzzle = B.Obj("Muzzle", model, new Vector3(0, 0, 0.4f));
            // Every gun holds 30 and carries 90: ButtonController.AmmoPickup refills slot i from Weapons[i].
            var w = new WeaponManager.WeaponReferenceBase
            {
                weaponID = id,
                weaponModel = model,
                ikHolder = aim,
                IkHolderWithoutAim = idle,
                muzzle = new[] { muzzle.AddComponent<ParticleSystem>() },
                muzzleLight = B.Obj("MuzzleLight", model),
                bulletSpawner = muzzle.transform,
                casingSpawner = B.Obj("CasingSpawn", model).transform,
                casingPrefab = casing,
                weaponStats = new WeaponManager.WeaponStats
                {
                    curBullets = bozoka ? 1 : 30,
                    maxBullets = bozoka ? 1 : 30,
                    fireRate = bozoka ? 1.5f : pistol ? 0.3f : 0.15f,
                    shootSound = B.Source(model, id + "_Shot", 0.3f)
                },
                carryingAmmo = bozoka ? 1 : 90,
                maxAmmo = bozoka ? 1 : 90,
                twoHandedWeapon = new WeaponManager.TwoHandedWeapon(),
                LightWeightWeapon = pistol,
                Damage = bozoka ? 100 : pistol ? 20 : 25
            };
            if (pistol)
            {
                // The second pistol of the two-gun button.
                var left = B.Obj(id + "_Left", holder, new Vector3(-0.5f, 0, 0), false);
                var leftMuzzle = B.Obj("Muzzle", left, new Vector3(0, 0, 0.4f));
                w.twoHandedWeapon.weaponModel = left;
                w.twoHandedWeapon.muzzle = new[] { leftMuzzle.AddComponent<ParticleSystem>() };
                w.twoHandedWeapon.muzzleLight = B.Obj("MuzzleLight", left);
                w.twoHandedWeapon.bulletSpawner = leftMuzzle.transform;
                w.twoHandedWeapon.casingSpawner = left.transform;
                w.twoHandedWeapon.casingPrefab = casing;
            }
            // Only Bozoka matches, so rocket ends as its Rocket object, 0.5 ahead of the model; it
            // stays null if that id is absent.
            if (bozoka)
                rocket = B.Obj("Rocket", model, new Vector3(0, 0, 0.5f));
            // Weapons are appended in WeaponIds order, so Weapons[i] is WeaponIds[i], which the
            // index table in the summary above relies on.
            manager.Weapons.Add(w);
        }

        var shooting = player.AddComponent<HandleShooting>();
        shooting.layerMask = ShotMask;
        shooting.Shake = true;
        // RPGModel is the Rocket object from the loop; the fired projectile is a separate prefab
        // with its own Rigidbody.
        shooting.RPGModel = rocket;
        var projectile = shooting.RPGPrefab = Engine.Prefab("RocketProjectile");
        projectile.AddComponent<Rigidbody>();
        shooting.RPGHitParticle = Engine.Prefab("RocketHit");
    }

    /// <summary>Camera Rig (FreeCameraLook) > Pivot > Main Camera, as the Pivot script expects.</summary>
    static void Rig(Parts p)
    {
        p.Rig = B.Obj("CameraRig", p.PlayerSetup);
        // The pivot's x is the zoom offset ButtonController switches between 0.05 and 0.24.
        var pivot = B.Obj("Pivot", p.Rig, new Vector3(0.05f, 0, 0));
        // The camera is 3 units behind the pivot, and the zoom collider is a child of the pivot
        // too, so both move with the pivot's offset.
        var cam = p.Camera = B.Obj("Main Camera", pivot, new Vector3(0, 0, -3));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFilterPack_Blur_Bloom>().enabled = false;
        cam.AddComponent<ShakeCamera>();
        p.ZoomCollider = B.Obj("CameraZoomCollider", pivot, false);
        p.ZoomCollider.layer = Triggers;
        Trigger(p.ZoomCollider, 0.3f);

        var look = p.Rig.AddComponent<FreeCameraLook>();
        look.target = p.CameraTarget.transform;
        look.CamObj = cam;
        // HandleShooting.camPivot receives the Main Camera object itself, not the Pivot. It can
        // only be set here, because the camera exists only once Rig has run.
        p.Player.GetComponent<HandleShooting>().camPivot = cam;
    }

    /// <summary>The dog starts beside the player (it leaves its parent in Start) and follows it.</summary>
    static void Dog(Parts p, GameObject back)
    {
        // The dog is made as a child of the player, 0.6 to its left and 1.6 behind, so its start
        // position follows wherever the player is placed.
        var dog = p.Dog = B.Obj("Dog", p.Player, new Vector3(-0.6f, 0, -1.6f));
        dog.layer = DogLayer;
        var agent = dog.AddComponent<NavMeshAgent>();
        agent.speed = 3.5f;
        agent.stoppingDistance = 1.5f;
        B.Anim(dog, ("Idled", 1f), ("Walk", 1f), ("Run", 0.6f), ("Attack", 1f), ("Jump Attack", 1f), ("Death01", 1.5f));
        B.Capsule(dog, 0.3f, 1);
        dog.AddComponent<CharacterStats>().team = 0;
        var script = dog.AddComponent<DogScript>();
        script.Player = p.Player;
        script.PlayerBack = back;
        script.AgentrotSpeed = 5;
        script.BloodEffect = B.Obj("Blood", dog).AddComponent<ParticleSystem>();
    }
}

/*
 * Runs the player's weapon each frame. Tick eases camera shake and field of view, then Shooting
 * blends the firing animation layer. It also decides whether a held fire input fires, reloads or
 * plays the empty click. For hitscan weapons the shot is queued with Invoke and runs in Fire,
 * which plays sound and muzzle effects, spends rounds and calls RaycastShoot. RaycastShoot applies
 * damage, kills, objective counts and enemy alerts. A weapon whose ID is "Bozoka" goes through
 * RPGShootingHandling and ShootRocket instead. A shared timer spaces trigger decisions, and
 * curBullets and carryingAmmo mirror the current weapon, written back with the HUD text after each
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Driven through Init and Tick rather than Unity's Update, so whatever calls Tick must call Init
/// first; Tick uses the references Init caches.
/// </summary>
public class HandleShooting : MonoBehaviour {

    [HideInInspector]
    public Animator weaponAnim;
    /// <summary>
    /// Optional weapon model animator: every use is null-checked, and it receives the "Shoot" and
    /// "Empty" bools.
    /// </summary>
    [HideInInspector]
    public Animator modelAnim;
    /// <summary>
    /// Seconds added back to timer after each trigger decision, whether that decision fired,
    /// reloaded or clicked empty.
    /// </summary>
    [HideInInspector]
    public float fireRate;
    /// <summary>
    /// A trigger decision happens only when this is at or below zero. It counts down by deltaTime
    /// while the trigger is held and also after release, where it is clamped at zero.
    /// </summary>
    float timer = 0;
    [HideInInspector]
    public Transform bulletSpawnPoint;
    [HideInInspector]
    public Transform bulletSpawnPoint2;
    [HideInInspector]
    public GameObject smokeParticle;
    [HideInInspector]
    public ParticleSystem[] muzzle;
    [HideInInspector]
    public ParticleSystem[] muzzle2;
    [HideInInspector]
    public GameObject muzzleLight;
    [HideInInspector]
    public GameObject muzzleLight2;
    [HideInInspector]
    public GameObject casingPrefab;
    [HideInInspector]
    public GameObject casingPrefab2;
    [HideInInspector]
    public Transform caseSpawn;
    [HideInInspector]
    public Transform caseSpawn2;
    WeaponManager weaponManager;
    /// <summary>
    /// Rounds one automatic reload can load: an empty magazine receives the smaller of this and
    /// carryingAmmo.
    /// </summary>
    [HideInInspector]
    public int magazineBullets;
    /// <summary>
    /// Reserve rounds; copied into the current weapon's carryingAmmo after each reload so both stay
    /// equal.
    /// </summary>
    [HideInInspector]
    public int carryingAmmo;
    /// <summary>
    /// Rounds in the magazine. The firing paths act only when it is above zero, and it is copied to
    /// weaponStats.curBullets after each change.
    /// </summary>
    [HideInInspector]
    public int curBullets = 30;
    /// <summary>
    /// Handed to characterAudioManager.gunSounds just before every PlayGunSound call, so the audio
    /// manager plays this weapon's clip.
    /// </summary>
    [HideInInspector]
    public AudioSource GunSound;
    /// <summary>
    /// Static, so other scripts can read it. The first empty trigger decision sets it, and the
    /// following decision performs the reload.
    /// </summary>
    public static bool emptyGun = false;
    /// <summary>
    /// True for one second after any reload attempt, cleared by the invoked ReloadWaitFunc.
    /// </summary>
    public static bool ReloadWait;
    PlayerControl playerControl;
    CharacterAudioManager characterAudioManager;
    StateManager State;

    /// <summary>
    /// Set in Init, so it refers to the last HandleShooting initialised.
    /// </summary>
    public static HandleShooting Instance;

    /// <summary>
    /// Expected to carry a Text component showing "magazine/reserve", rewritten after every shot
    /// and reload.
    /// </summary>
    public GameObject CanvasWeaponText;
    public GameObject CanvasWeaponImage;

    /// <summary>
    /// Found in the parents of camPivot; HandleShake eases curShake toward targetShake and writes
    /// it into the shake speed.
    /// </summary>
    ShakeCamera shakeCam;
    float targetShake;
    float curShake;

    public GameObject camPivot;
    /// <summary>
    /// targetFov is set to aimingFov by Fire, to normalFov on release, and raised per frame by
    /// HandleShake while firing; curFov eases toward it.
    /// </summary>
    float targetFov;
    float curFov;

    /// <summary>
    /// Shake speeds used by HandleShake for firing with rounds, for vertical movement input, and
    /// for everything else.
    /// </summary>
    public float shakeRecoil = 0.5f;
    public float shakeMovement = 0.3f;
    public float shakeMin = 0.1f;

    public float normalFov = 60;
    public float aimingFov = 40;
    /// <summary>
    /// Enables HandleShake in Tick; when false, neither camera shake nor field of view is touched.
    /// </summary>
    public bool Shake;

    /// <summary>
    /// Limits both raycasts in RaycastShoot to these layers.
    /// </summary>
    public LayerMask layerMask;

    /// <summary>
    /// Headshot indicator, shown on a headshot and hidden two seconds later by DisableHeadShoot.
    /// </summary>
    public GameObject HeadShootObj;
    Vector3 direction;

    /// <summary>
    /// RPGModel is hidden when a rocket is launched, and its position sets the rocket's facing.
    /// </summary>
    public GameObject RPGPrefab, RPGHitParticle, RPGModel;

    /// <summary>
    /// Allows the "empty_gun" click once per trigger hold. It is re-armed when the trigger is
    /// released and after each shot.
    /// </summary>
    bool OnlyOnceEmptyGunClip = true;

    /// <summary>
    /// TotalBullets holds reserve plus magazine before a manual reload, and the new reserve is
    /// computed from it.
    /// </summary>
    int TotalBullets;
    int AddBullets;

    /// <summary>
    /// Caches sibling components and the shared singleton, and starts both field-of-view values
    /// equal so nothing eases at start.
    /// </summary>
    public void Init()
    {
        Instance = this;
        weaponManager = GetComponent<WeaponManager>();
        playerControl = GetComponent<PlayerControl>();
        characterAudioManager = GetComponent<CharacterAudioManager>();
        State = GetComponent<StateManager>();

        //Setup for camera shake
        shakeCam = camPivot.GetComponentInParent<ShakeCamera>();

        targetFov = normalFov;
        curFov = normalFov;
    }

    /// <summary>
    /// Shake and field of view are skipped while a weapon change is in progress, so curFov holds
    /// its last value until the change ends.
    /// </summary>
    public void Tick()
    {
        if (Shake && !StateManager.Instance.ChangeWeapon)
            HandleShake();

        Shooting();
    }

    /// <summary>
    /// Runs once per Tick. It first blends animator layer 2 and refreshes the aim IK and "Empty"
    /// flag, then handles the fire input. Held input goes to the rifle or rocket path under the
    /// shared timer. Otherwise the release branch resets the click flag, zoom and timer.
    /// </summary>
    void Shooting()
    {
        // The standing-fire blend applies only to weapons not marked LightWeightWeapon, and only
        // while JumpButtonObj is active in the hierarchy; otherwise the layer eases out.
        if (ButtonController.Instance.JumpButtonObj.activeInHierarchy && !WeaponManager.Instance.ReturnCurrentWeapon().LightWeightWeapon)
        {
            // Layer 2 eases in only when standing fully still (both locomotion floats exactly 0),
            // aiming and not reloading. At 60 fps the rise factor is about 0.09 per frame and the
            // fall factor in the other branches about 0.025, so it comes in faster than it goes
            // out.
            if (!StateManager.Instance.Reloading && StateManager.Instance.Aim && AnimationControl.Instance.anim.GetFloat("Forward") == 0 && AnimationControl.Instance.anim.GetFloat("Sideways") == 0)
            {
                float layerWeight = AnimationControl.Instance.anim.GetLayerWeight(2);
                layerWeight = Mathf.Lerp(layerWeight, 1, 5.5f * Time.deltaTime);
                AnimationControl.Instance.anim.SetLayerWeight(2, layerWeight);
                AnimationControl.Instance.anim.SetBool("StandingRifleFire", true);

            }
            else
            {
                float layerWeight = AnimationControl.Instance.anim.GetLayerWeight(2);
                layerWeight = Mathf.Lerp(layerWeight, 0, 1.5f * Time.deltaTime);
                AnimationControl.Instance.anim.SetLayerWeight(2, layerWeight);
                AnimationControl.Instance.anim.SetBool("StandingRifleFire", false);

            }
        }
        else
        {
            float layerWeight = AnimationControl.Instance.anim.GetLayerWeight(2);
            layerWeight = Mathf.Lerp(layerWeight, 0, 1.5f * Time.deltaTime);
            AnimationControl.Instance.anim.SetLayerWeight(2, layerWeight);
            AnimationControl.Instance.anim.SetBool("StandingRifleFire", false);
        }

        // While aiming, the shoulder IK targets are re-pointed every frame at the current weapon's
        // ikHolder children (child 0 right, child 1 left), so that holder needs at least two
        // children.
        if (State.Aim)
        {
            IK_Handler_Player.TargetWieghtInverse = true;
            IK_Handler_Player.Instance.RightShoulderIkHandler = WeaponManager.Instance.newWeapon.ikHolder.transform.GetChild(0).gameObject;
            IK_Handler_Player.Instance.LeftShoulderIkHandler = WeaponManager.Instance.newWeapon.ikHolder.transform.GetChild(1).gameObject;
            IK_Handler_Player.Instance.init();
        }

        // Mirrors whether the magazine is empty into the weapon model's animator every frame.
        if(modelAnim != null)
        {
            if (curBullets > 0)
                modelAnim.SetBool("Empty", false);
            else
                modelAnim.SetBool("Empty", true);
        }


        // Firing needs the shoot input and none of reloading, preparing to jump or getting up; any
        // of those falls to the release branch below.
        if (State.Shoot && !State.Reloading && !State.prepareToJump && !State.GetingUp) {

            // Only a weapon whose ID equals "Bozoka" takes the rocket path; every other weapon is
            // hitscan.
            if (weaponManager.ReturnCurrentWeapon().weaponID != "Bozoka")
            {
                // Turning Aim on here makes the IK block above take the aim pose from the next
                // frame.
                StateManager.Instance.Aim = true;

                // Spacing example: with fireRate 0.1 at 60 fps, the timer goes 0.1, 0.083 … to
                // about 0 over six frames. Decisions come roughly every fireRate plus one frame.
                if (timer <= 0 && !StateManager.Instance.ChangeWeapon)
                {
                    if (curBullets > 0)
                    {
                        emptyGun = false;
                        if (modelAnim != null)
                        {
                            modelAnim.SetBool("Shoot", true);
                        }

                        // The casing is spawned at the trigger decision, before Fire, so it
                        // appears at once even when Fire is delayed 0.3 s. The prefab must carry a
                        // Rigidbody.
                        GameObject casing = Instantiate(weaponManager.ReturnCurrentWeapon().casingPrefab.gameObject, caseSpawn.position, caseSpawn.rotation);
                        Rigidbody rb = casing.GetComponent<Rigidbody>();

                        // Picks one of several impulse strengths. Each branch uses the same number
                        // for the sideways push, the upward push and the spin.
                        int rand = Random.Range(0, 3);

                        if (rand == 0)
                        {
                            // Impulse is along the player's right plus straight up, so casings
                            // eject to the right regardless of camera direction.
                            rb.AddForce(transform.right.normalized * 1.8f + Vector3.up * 1.8f, ForceMode.Impulse);
                            rb.AddRelativeTorque(casing.transform.right * 1.8f, ForceMode.Impulse);
                        }
                        else if (rand == 1)
                        {
                            rb.AddForce(transform.right.normalized * 1.3f + Vector3.up * 1.3f, ForceMode.Impulse);
                            rb.AddRelativeTorque(casing.transform.right * 1.3f, ForceMode.Impulse);
                        }
                        else if (rand == 2)
                        {
                            rb.AddForce(transform.right.normalized * 2f + Vector3.up * 2f, ForceMode.Impulse);
                            rb.AddRelativeTorque(casing.transform.right * 2f, ForceMode.Impulse);
                        }
                        else if (rand == 3)
                        {
                            rb.AddForce(transform.right.normalized * 1.5f + Vector3.up * 1.5f, ForceMode.Impulse);
                            rb.AddRelativeTorque(casing.transform.right * 1.5f, ForceMode.Impulse);
                        }

                        // wasLowered is true when the IK was not yet in its aim pose before this
                        // shot. Fire then waits 0.3 s after the IK switches to the aim holder;
                        // otherwise it fires at once.
                        bool wasLowered = false;

                        if (IK_Handler_Player.TargetWieghtInverse == false)
                            wasLowered = true;
                        else
                            wasLowered = false;

                        // Forces the aim pose before the shot so the ray leaves from a raised
                        // weapon; Fire later sets the fast IK slerp.
                        IK_Handler_Player.TargetWieghtInverse = true;
                        IK_Handler_Player.Instance.RightShoulderIkHandler = WeaponManager.Instance.newWeapon.ikHolder.transform.GetChild(0).gameObject;
                        IK_Handler_Player.Instance.LeftShoulderIkHandler = WeaponManager.Instance.newWeapon.ikHolder.transform.GetChild(1).gameObject;
                        IK_Handler_Player.Instance.init();

                        // Invoke takes the method by name, so renaming Fire breaks this silently.
                        if (wasLowered)
                            Invoke("Fire", 0.3f);
                        else
                            Invoke("Fire", 0);


                    }
                    else
                    {
                        // Reached only with an empty magazine. ReloadWait is raised for one second
                        // whether this decision reloads or just clicks.
                        ReloadWait = true;
                        Invoke("ReloadWaitFunc", 1.0f);

                        // emptyGun is true only if an earlier decision already found the magazine
                        // empty, so the first empty press clicks and the next one reloads.
                        if (emptyGun)
                        {
                            if (carryingAmmo > 0)
                            {
                                State.Reloading = true;
                                int loaded = 0;
                                // loaded is the smaller of magazineBullets and carryingAmmo. With
                                // magazine 30 and reserve 45 it loads 30 and leaves 15; with
                                // reserve 12 it loads 12 and leaves 0.
                                if (magazineBullets < carryingAmmo)
                                {
                                    loaded = magazineBullets;
                                }
                                else
                                {
                                    loaded = carryingAmmo;
                                }
                                carryingAmmo = carryingAmmo - loaded;
                                // The weapon's stats are written before the HUD line, since the
                                // HUD text reads them back from the weapon.
                                weaponManager.ReturnCurrentWeapon().weaponStats.curBullets = loaded;
                                weaponManager.ReturnCurrentWeapon().carryingAmmo = carryingAmmo;
                                CanvasWeaponText.GetComponent<Text>().text = WeaponManager.Instance.ReturnCurrentWeapon().weaponStats.curBullets + "/" + WeaponManager.Instance.ReturnCurrentWeapon().carryingAmmo;
                                curBullets = loaded;
                            }
                            else
                            {
                                // With no reserve, the WatchAddButton is shown and
                                // RemoveWatchAddButton hides it five seconds later.
                                ButtonController.Instance.WatchAddButtonObj.SetActive(true);
                                Invoke("RemoveWatchAddButton", 5);

                                if (OnlyOnceEmptyGunClip)
                                {
                                    CharacterAudioManager.Instance.PlayEffect("empty_gun");
                                }

                                OnlyOnceEmptyGunClip = false;
                            }
                        }
                        else
                        {
                            if (OnlyOnceEmptyGunClip)
                            {
                                CharacterAudioManager.Instance.PlayEffect("empty_gun");
                            }
                            OnlyOnceEmptyGunClip = false;
                            // First empty decision: one click and emptyGun armed. While the
                            // trigger is held, the reload follows one fireRate later.
                            emptyGun = true;
                        }


                        if (modelAnim != null)
                        {
                            modelAnim.SetBool("Shoot", false);
                        }
                    }
                    // Reset after every decision inside this gate, so the empty click and the
                    // reload are spaced like shots.
                    timer = fireRate;
                }
                else
                {

                    timer -= Time.deltaTime;

                }
            }
            else
            {
                RPGShootingHandling();
            }
        }
        else {
            // Releasing the trigger re-arms the empty click and returns zoom to normalFov. The
            // timer keeps counting down instead of resetting, so tapping cannot fire faster than
            // fireRate.
            OnlyOnceEmptyGunClip = true;

            targetFov = normalFov;

            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                timer = 0;
            }

            if (modelAnim != null)
            {
                modelAnim.SetBool("Shoot", false);
            }
        }

    }

    /// <summary>
    /// Launches one rocket: hides the model and plays muzzle effects. It spawns the prefab at the
    /// current weapon's bulletSpawner, spends a round, updates the HUD, and alerts allied
    /// characters within 60 units of the player.
    /// </summary>
    void ShootRocket()
    {
        RPGModel.gameObject.SetActive(false);
        for (int i = 0; i < muzzle.Length; i++)
        {
            muzzle[i].Play();            
        }
        // Measured from a point 100 units ahead of the screen centre back to the rocket model, so
        // the rocket faces along its reverse, toward that point.
        direction = (RPGModel.transform.position - Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 100)));
        // LookRotation(-direction) points the rocket's forward from the model toward the
        // screen-centre point 100 units out.
        GameObject rocket = Instantiate(RPGPrefab, weaponManager.ReturnCurrentWeapon().bulletSpawner.transform.position, Quaternion.LookRotation(-direction));
        // The rocket is pushed only if its prefab has a Rigidbody; the push is a single AddForce
        // of 2000 along the camera's forward in the default Force mode.
        if(rocket.GetComponent<Rigidbody>())
        {
            rocket.GetComponent<Rigidbody>().AddForce(Camera.main.transform.forward * 2000);
        }
        emptyGun = false;
        characterAudioManager.gunSounds = GunSound;
        characterAudioManager.PlayGunSound();
        if (modelAnim != null)
        {
            modelAnim.SetBool("Shoot", true);
        }
        for (int i = 0; i < muzzle.Length; i++)
        {
            muzzle[i].Play();
        }
        // Callers check curBullets > 0 before calling or invoking this; the count here is not
        // checked again.
        curBullets = curBullets - 1;
        weaponManager.ReturnCurrentWeapon().weaponStats.curBullets = curBullets;
        CanvasWeaponText.GetComponent<Text>().text = WeaponManager.Instance.newWeapon.weaponStats.curBullets + "/" + WeaponManager.Instance.newWeapon.carryingAmmo;
        // Re-arms the empty click so the next empty decision plays it.
        OnlyOnceEmptyGunClip = true;

        // Only colliders with CharacterStats on layer 15 that also have AlliesBehavior are
        // alerted.
        Collider[] colliders = Physics.OverlapSphere(transform.position, 60);
        for (int j = 0; j < colliders.Length; j++)
        {
            if (colliders[j].GetComponent<CharacterStats>() && colliders[j].transform.gameObject.layer == 15)
            {
                if (colliders[j].GetComponent<AlliesBehavior>())
                {
                    // The alert range is 20 for the listed LevelSelected values and 28 otherwise.
                    // The same list and ranges are repeated in RaycastShoot, so a change must be
                    // made in every copy.
                    if (PlayerPrefs.GetInt("LevelSelected") == 1 || PlayerPrefs.GetInt("LevelSelected") == 2 ||
                        PlayerPrefs.GetInt("LevelSelected") == 5 || PlayerPrefs.GetInt("LevelSelected") == 6
                        || PlayerPrefs.GetInt("LevelSelected") == 9 || PlayerPrefs.GetInt("LevelSelected") == 10 ||
                        PlayerPrefs.GetInt("LevelSelected") == 13 || PlayerPrefs.GetInt("LevelSelected") == 14 ||
                        PlayerPrefs.GetInt("LevelSelected") == 16)
                    {
                        colliders[j].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20f, PlayerControl.Instance.GetComponent<CharacterStats>());
                    }
                    else
                    {
                        colliders[j].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(28f, PlayerControl.Instance.GetComponent<CharacterStats>());
                    }
                }
            }
        }


    }


    /// <summary>
    /// Rocket counterpart of the rifle gate in Shooting: same timer, same empty click and reload
    /// steps, but it fires ShootRocket instead of spawning a casing and invoking Fire.
    /// </summary>
    void RPGShootingHandling()
    {
        if (timer <= 0)
        {
            if (curBullets > 0)
            {
                // If not yet aiming, Aim is turned on now and the rocket leaves 0.5 s later; if
                // already aiming it leaves this frame.
                if (!StateManager.Instance.Aim)
                {
                    Invoke("ShootRocket", 0.5f);
                    StateManager.Instance.Aim = true;
                }
                else
                {
                    ShootRocket();
                }
            }
            else
            {
                // Same empty-magazine sequence as the rifle path: first decision clicks and arms
                // emptyGun, a later one loads min(magazineBullets, carryingAmmo) or shows the
                // WatchAddButton.
                ReloadWait = true;
                Invoke("ReloadWaitFunc", 1.0f);

                if (emptyGun)
                {
                    if (carryingAmmo > 0)
                    {
                        State.Reloading = true;
                        int loaded = 0;
                        if (magazineBullets < carryingAmmo)
                        {
                            loaded = magazineBullets;
                        }
                        else
                        {
                            loaded = carryingAmmo;
                        }
                        carryingAmmo = carryingAmmo - loaded;
                        weaponManager.ReturnCurrentWeapon().weaponStats.curBullets = loaded;
                        weaponManager.ReturnCurrentWeapon().carryingAmmo = carryingAmmo;
                        CanvasWeaponText.GetComponent<Text>().text = WeaponManager.Instance.ReturnCurrentWeapon().weaponStats.curBullets + "/" + WeaponManager.Instance.ReturnCurrentWeapon().carryingAmmo;
                        curBullets = loaded;
                    }
                    else
                    {
                        ButtonController.Instance.WatchAddButtonObj.SetActive(true);
                        Invoke("RemoveWatchAddButton", 5);

                        if (OnlyOnceEmptyGunClip)
                        {
                            CharacterAudioManager.Instance.PlayEffect("empty_gun");
                        }

                        OnlyOnceEmptyGunClip = false;
                    }
                }
                else
                {
                    if (OnlyOnceEmptyGunClip)
                    {
                        CharacterAudioManager.Instance.PlayEffect("empty_gun");
                    }
                    OnlyOnceEmptyGunClip = false;
                    emptyGun = true;
                }


                if (modelAnim != null)
                {
                    modelAnim.SetBool("Shoot", false);
                }
            }
            // Reset after every decision, so a rocket decision is followed by at least fireRate
            // before the next.
            timer = fireRate;
        }
        else
        {

            timer -= Time.deltaTime;

        }
        
    }

    /// <summary>
    /// Chooses a target shake from the input state and eases both shake and field of view toward
    /// their targets. Tick calls it only when Shake is set and no weapon change is running.
    /// </summary>
    void HandleShake()
    {
        if (State.Shoot && curBullets > 0)
        {
            targetShake = shakeRecoil;

            // targetFov grows every frame while firing with rounds and is reset to aimingFov by
            // each Fire. At 60 fps with fireRate 0.1, the +2 step lifts it about 12 degrees before
            // the next shot pulls it back.
            if (WeaponManager.Instance.ReturnCurrentWeapon().LightWeightWeapon)
            {
                targetFov += 0.5f;
            }
            else
            {
                targetFov += 2;
            }
        }
        else if(InputHandler.Instance.Vertical != 0)
        {
            targetShake = shakeMovement;
        }
        else
        {
            targetShake = shakeMin;
        }

        // At 60 fps the factor is about 0.17 per frame, so shake settles within a fraction of a
        // second.
        curShake = Mathf.Lerp(curShake, targetShake, Time.deltaTime * 10);
        shakeCam.positionShakeSpeed = curShake;
        //FOV
        curFov = Mathf.Lerp(curFov, targetFov, Time.deltaTime * 5);
        if (Camera.main)
            Camera.main.fieldOfView = curFov;
    }

    /// <summary>
    /// Performs one hitscan shot. It zooms in, snaps the IK, cancels pending weapon lowering and
    /// plays sound and muzzle effects. It then raycasts, spends rounds, updates stats and HUD, and
    /// schedules EasyPosition five seconds out.
    /// </summary>
    void Fire() {

        targetFov = aimingFov;
        // A slerp speed of 500 makes the arms reach the aim pose almost at once; EasyPosition and
        // EasyPositionAfterJump set it back to 2.
        IK_Handler_Player.Instance.slerpSpeed = 500;

        // Cancelling both pending lowerings restarts the five-second wait below on every shot, so
        // continuous fire keeps the weapon raised.
        CancelInvoke("EasyPistolAfterJump");
        CancelInvoke("EasyPosition");
        
        characterAudioManager.gunSounds = GunSound;
        characterAudioManager.PlayGunSound();
        
        for (int i = 0; i < muzzle.Length; i++)
        {
            muzzle[i].Play();
        }
        // A left-hand weapon fires a second sound and muzzle set and uses a second bullet, so each
        // shot costs two rounds; with one round left only one gun fires.
        if (WeaponManager.Instance.newWeapon.WeaponLeftHand && curBullets > 1)
        {
            characterAudioManager.PlayGunSound();
            for (int i = 0; i < muzzle2.Length; i++)
            {
                muzzle2[i].Play();
            }
            curBullets = curBullets - 1;
        }

        // The ray is cast before the count drops, so RaycastShoot sees the rounds as they were
        // before this shot.
        RaycastShoot();
        
        // Example: a left-hand weapon with 5 rounds ends at 3; with 1 round it ends at 0.
        curBullets = curBullets - 1;

        weaponManager.ReturnCurrentWeapon().weaponStats.curBullets = curBullets;
        CanvasWeaponText.GetComponent<Text>().text = WeaponManager.Instance.newWeapon.weaponStats.curBullets + "/" + WeaponManager.Instance.newWeapon.carryingAmmo;

        OnlyOnceEmptyGunClip = true;

        // Lowers the weapon five seconds after the last shot unless another Fire cancels it first.
        Invoke("EasyPosition", 5);
    }

    /// <summary>
    /// Casts along the line from bulletSpawnPoint to the IK look target. At most one of the chained
    /// branches handles the hit, chosen in order, and an impact effect follows for any hit. Enemies
    /// near the player are alerted whether or not anything was hit. Left-hand weapons cast a second
    /// ray.
    /// </summary>
    void RaycastShoot()
    {
        Vector3 shootDir = IK_Handler_Player.Instance.targetLookPos - bulletSpawnPoint.position;
        RaycastHit hit;

        // Infinite range, limited only by layerMask; on a miss only the player-area alert and the
        // left-hand ray run.
        if (Physics.Raycast(bulletSpawnPoint.position, shootDir, out hit, Mathf.Infinity, layerMask))
        {
            // Tanker check runs on its own before the chain, so a tanker hit can also fall into
            // one of the branches below.
            if (hit.transform.gameObject.GetComponent<ModelDestroy>() && hit.transform.gameObject.GetComponent<ModelDestroy>().Tanker)
            {
                hit.transform.gameObject.GetComponent<ModelDestroy>().DestroyModel();
                // When a next point object exists, it is handed to PointCollision, activated and
                // stored in PointsCollection.Object.
                if(PointCollision.NextObj)
                {
                    PointCollision.Instance.MainFunctionality(hit.transform.gameObject);
                    PointCollision.NextObj.gameObject.SetActive(true);
                    PointsCollection.Object = PointCollision.NextObj;
                }
            }

            // Body hit on an object that carries CharacterStats itself: only living characters not
            // in DogAttacking take damage. This branch comes first, so it wins over name, layer
            // and tag checks on the same object.
            if (hit.transform.GetComponent<CharacterStats>() && !hit.transform.GetComponent<CharacterStats>().DogAttacking && hit.transform.GetComponent<CharacterStats>().health > 0f)
            {
                // Example: health 100 and Damage 35 gives 65, 30, then -5 on the third hit, which
                // runs the kill steps below.
                hit.transform.GetComponent<CharacterStats>().health -= WeaponManager.Instance.ReturnCurrentWeapon().Damage;
                if (hit.transform.GetComponent<CharacterStats>().health <= 0f)
                {
                    PlayerAutoTargetSight.Instance.DisableAutoTarget();
                    if (hit.transform.GetComponent<CharacterStats>().MainObjective)
                    {
                        hit.transform.GetComponentInChildren<PointCollision>().BulletHitObjective();
                    }

                    // EnemyNotDied is cleared when counted, so one character lowers the kill
                    // counter at most once in this branch.
                    if (EnemyCount.Instance != null && hit.transform.GetComponent<CharacterStats>().EnemyNotDied &&
                        EnemyCount.Instance.KillAllEnemies)
                    {
                        hit.transform.GetComponent<CharacterStats>().EnemyNotDied = false;
                        EnemyCount.Instance.Counter -= 1;
                        if (EnemyCount.Instance.EnemyLeft)
                        {
                            EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                        }

                        if (EnemyCount.Instance.Counter <= 0)
                        {
                            EnemyCount.Instance.ActiveObjectivePanel();
                        }
                    }

                    if (hit.transform.GetComponent<bl_MiniMapItem>())
                    {
                        hit.transform.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    }

                    // A killed character here must have an EnemyAI. It is taken out of its
                    // manager's override, tick and all-enemy lists so the manager stops updating
                    // it.
                    if (hit.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(hit.transform.GetComponent<EnemyAI>()))
                    {
                        hit.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(hit.transform.GetComponent<EnemyAI>());
                    }

                    if (hit.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(hit.transform.GetComponent<EnemyAI>()))
                    {
                        hit.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(hit.transform.GetComponent<EnemyAI>());
                    }

                    hit.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(hit.transform.GetComponent<EnemyAI>());

                    if (hit.transform.GetComponent<Animator>())
                    {
                        // Re-enables the character's animator before KillCharacter runs.
                        hit.transform.GetComponent<Animator>().enabled = true;
                    }

                    
                    hit.transform.GetComponent<CharacterStats>().KillCharacter();

                    RemoveFromDogSigth(hit.transform.gameObject);
                }
                // Alert is set even on a character just killed, and every hit in this branch
                // raises it to the maximum level.
                hit.transform.GetComponent<CharacterStats>().alert = true;
                hit.transform.GetComponent<CharacterStats>().alertLevel = 100;

                if (hit.transform.GetComponent<AlliesBehavior>())
                {
                    if (PlayerPrefs.GetInt("LevelSelected") == 1 || PlayerPrefs.GetInt("LevelSelected") == 2 ||
                        PlayerPrefs.GetInt("LevelSelected") == 5 || PlayerPrefs.GetInt("LevelSelected") == 6
                        || PlayerPrefs.GetInt("LevelSelected") == 9 || PlayerPrefs.GetInt("LevelSelected") == 10 ||
                        PlayerPrefs.GetInt("LevelSelected") == 13 || PlayerPrefs.GetInt("LevelSelected") == 14 ||
                        PlayerPrefs.GetInt("LevelSelected") == 16)
                    {
                        hit.transform.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20f, PlayerControl.Instance.GetComponent<CharacterStats>());
                    }
                    else
                    {
                        hit.transform.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(28f, PlayerControl.Instance.GetComponent<CharacterStats>());
                    }
                }

                // Surviving or not, the hit enemy targets the player and switches to chase.
                if (hit.transform.GetComponent<EnemyAI>())
                {
                    hit.transform.GetComponent<EnemyAI>().target = transform.GetComponent<CharacterStats>();
                    hit.transform.GetComponent<EnemyAI>().AI_State_Chase();
                }
                
            }
            else if (hit.transform.gameObject.name == "Scientist")
            {
                // Removing the capsule collider lets later rays pass through; the objective is
                // notified and the death clip plays.
                Destroy(hit.transform.GetComponent<CapsuleCollider>());
                hit.transform.GetComponentInChildren<PointCollision>().BulletHitObjective();
                hit.transform.GetComponentInChildren<Animator>().Play("death_from_the_front");
            }

            else if (hit.transform.gameObject.layer == 26)
            {
                // Layer 26 is an explosive target. Its ModelDestroy sits on the parent. Every
                // living layer-15 CharacterStats within 40 units is set to health -1, counted once,
                // and must carry a bl_MiniMapItem.
                hit.transform.parent.GetComponent<ModelDestroy>().DestroyModel();
                WeaponEffects.Instance.ExplosionEffect(hit.transform.position);

                Collider[] colliders = Physics.OverlapSphere(hit.transform.position, 40);
                for (int j = 0; j < colliders.Length; j++)
                {
                    if (colliders[j].GetComponent<CharacterStats>() && colliders[j].transform.gameObject.layer == 15 && colliders[j].GetComponent<CharacterStats>().health > 0f)
                    {
                        PlayerAutoTargetSight.Instance.DisableAutoTarget();
                        if (colliders[j].GetComponent<AlliesBehavior>())
                        {
                            if (PlayerPrefs.GetInt("LevelSelected") == 1 || PlayerPrefs.GetInt("LevelSelected") == 2 ||
                                PlayerPrefs.GetInt("LevelSelected") == 5 || PlayerPrefs.GetInt("LevelSelected") == 6
                                || PlayerPrefs.GetInt("LevelSelected") == 9 || PlayerPrefs.GetInt("LevelSelected") == 10 ||
                                PlayerPrefs.GetInt("LevelSelected") == 13 || PlayerPrefs.GetInt("LevelSelected") == 14 ||
                                PlayerPrefs.GetInt("LevelSelected") == 16)
                            {
                                colliders[j].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20f, PlayerControl.Instance.GetComponent<CharacterStats>());
                            }
                            else
                            {
                                colliders[j].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(28f, PlayerControl.Instance.GetComponent<CharacterStats>());
                            }
                        }

                        // Blast victims get health set to -1 instead of KillCharacter, and each
                        // one needs a bl_MiniMapItem.
                        colliders[j].GetComponent<CharacterStats>().health = -1;
                        colliders[j].GetComponent<bl_MiniMapItem>().DestroyItem(true);

                        // Every living layer-15 character in the blast lowers the kill counter
                        // once, even if the counter is already zero or below.
                        if (EnemyCount.Instance != null &&
                        EnemyCount.Instance.KillAllEnemies)
                        {
                            EnemyCount.Instance.Counter -= 1;
                            if (EnemyCount.Instance.EnemyLeft)
                            {
                                EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                            }

                            if (EnemyCount.Instance.Counter <= 0)
                            {
                                EnemyCount.Instance.ActiveObjectivePanel();
                            }
                        }
                    }
                }
                // Each layer-26 hit lowers TankerCount; at zero or below, GameComplete runs three
                // seconds later.
                TankerCount.Count--;
                if (TankerCount.Count <= 0)
                {
                    Invoke("GameComplete", 3f);
                }
            }

            else if (hit.transform.gameObject.name == "mixamorig:Head" && hit.transform.root.gameObject.GetComponent<CharacterStats>() && !hit.transform.root.gameObject.GetComponent<CharacterStats>().DogAttacking && (hit.transform.root.GetComponent<CharacterStats>().health > 0f))
            {
                // Headshot on a mixamorig head bone whose root is a living, non-DogAttacking
                // character. Health goes straight to 0 whatever the weapon's Damage. The root must
                // carry a bl_MiniMapItem.
                PlayerAutoTargetSight.Instance.DisableAutoTarget();
                if (hit.transform.root.GetComponent<CharacterStats>().MainObjective)
                {
                    hit.transform.root.GetComponentInChildren<PointCollision>().BulletHitObjective();
                }

                // The indicator is hidden by DisableHeadShoot after two seconds, and a later
                // headshot restarts neither timer.
                HeadShootObj.gameObject.SetActive(true);
                hit.transform.root.gameObject.GetComponent<CharacterStats>().health = 0;
                hit.transform.root.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                SoundEffectsHelper.Instance.HeadShootEffect();
                Invoke("DisableHeadShoot", 2);
                if (EnemyCount.Instance != null && EnemyCount.Instance.KillAllEnemies)
                {
                    EnemyCount.Instance.Counter -= 1;
                    if (EnemyCount.Instance.EnemyLeft)
                    {
                        EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                    }

                    if (EnemyCount.Instance.Counter <= 0)
                    {
                        EnemyCount.Instance.ActiveObjectivePanel();
                    }
                }
                RemoveFromDogSigth(hit.transform.root.gameObject);
            }
            else if (hit.transform.gameObject.layer == 28)
            {
                // Layer 28: the Turret on the hit object's grandparent is destroyed, the hit
                // object goes ragdoll, counts once toward EnemyCount1, and is destroyed after 14
                // seconds. It must carry CharacterStats and RagdollEnable.
                PlayerAutoTargetSight.Instance.DisableAutoTarget();
                Destroy(hit.transform.parent.parent.GetComponent<Turret>());
                hit.transform.GetComponent<RagdollEnable>().EnableRagdoll();

                if (EnemyCount1.Instance != null && hit.transform.GetComponent<CharacterStats>().EnemyNotDied &&
                    EnemyCount1.Instance.KillAllEnemies)
                {
                    hit.transform.GetComponent<CharacterStats>().EnemyNotDied = false;
                    EnemyCount1.Instance.Counter--;
                    if (EnemyCount1.Instance.EnemyLeft)
                    {
                        EnemyCount1.Instance.EnemyLeft.text = EnemyCount1.Instance.Counter.ToString();
                    }

                    if (EnemyCount1.Instance.Counter <= 0)
                    {
                        EnemyCount1.Instance.ActiveObjectivePanel();
                    }
                }

                if (hit.transform.GetComponent<bl_MiniMapItem>())
                {
                    hit.transform.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                }

                Destroy(hit.transform.gameObject, 14);
            }
            else if (hit.transform.gameObject.layer == 29)
            {
                // Layer 29: same turret teardown without any counter. Auto-target is cleared only
                // when it is locked on this exact object.
                if (PlayerAutoTargetSight.Instance.gameObject.activeInHierarchy && PlayerAutoTargetSight.Instance.AutoTargetObj == hit.transform.gameObject)
                {
                    PlayerAutoTargetSight.Instance.DisableAutoTarget();
                }

                Destroy(hit.transform.parent.parent.GetComponent<Turret>());
                hit.transform.GetComponent<RagdollEnable>().EnableRagdoll();
                Destroy(hit.transform.gameObject, 14);
            }

            else if (hit.transform.gameObject.tag == "Flesh" && hit.transform.root.gameObject.GetComponent<CharacterStats>() && !hit.transform.root.gameObject.GetComponent<CharacterStats>().DogAttacking && (hit.transform.root.GetComponent<CharacterStats>().health > 0f))
            {
                // Flesh hit: damage goes to the root's CharacterStats under the same living,
                // non-DogAttacking condition as the headshot.
                if (hit.transform.root.GetComponent<CharacterStats>().MainObjective)
                {
                    hit.transform.root.GetComponentInChildren<PointCollision>().BulletHitObjective();
                }

                hit.transform.root.gameObject.GetComponent<CharacterStats>().health -= WeaponManager.Instance.ReturnCurrentWeapon().Damage;
                
                if (hit.transform.root.gameObject.GetComponent<CharacterStats>().health <= 0f)
                {
                    PlayerAutoTargetSight.Instance.DisableAutoTarget();
                    // No EnemyNotDied guard in this branch: the counter drops whenever a Flesh hit
                    // brings the root's health to zero or below.
                    if (EnemyCount.Instance != null && EnemyCount.Instance.KillAllEnemies)
                    {
                        EnemyCount.Instance.Counter -= 1;
                        if (EnemyCount.Instance.EnemyLeft)
                        {
                            EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                        }

                        if (EnemyCount.Instance.Counter <= 0)
                        {
                            EnemyCount.Instance.ActiveObjectivePanel();
                        }
                    }

                    hit.transform.root.GetComponent<bl_MiniMapItem>().DestroyItem(true);

                    RemoveFromDogSigth(hit.transform.root.gameObject);
                }

                // As in the body branch, every Flesh hit alerts the root fully and sends its
                // EnemyAI, if any, chasing the player.
                hit.transform.root.gameObject.GetComponent<CharacterStats>().alert = true;
                hit.transform.root.gameObject.GetComponent<CharacterStats>().alertLevel = 100;

                if (hit.transform.root.gameObject.GetComponent<AlliesBehavior>())
                {
                    if (PlayerPrefs.GetInt("LevelSelected") == 1 || PlayerPrefs.GetInt("LevelSelected") == 2 ||
                        PlayerPrefs.GetInt("LevelSelected") == 5 || PlayerPrefs.GetInt("LevelSelected") == 6
                        || PlayerPrefs.GetInt("LevelSelected") == 9 || PlayerPrefs.GetInt("LevelSelected") == 10 ||
                        PlayerPrefs.GetInt("LevelSelected") == 13 || PlayerPrefs.GetInt("LevelSelected") == 14 ||
                        PlayerPrefs.GetInt("LevelSelected") == 16)
                    {
                        hit.transform.root.gameObject.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20f, PlayerControl.Instance.GetComponent<CharacterStats>());
                    }
                    else
                    {
                        hit.transform.root.gameObject.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(28f, PlayerControl.Instance.GetComponent<CharacterStats>());
                    }
                }

                if (hit.transform.root.gameObject.GetComponent<EnemyAI>())
                {
                    hit.transform.root.gameObject.GetComponent<EnemyAI>().target = transform.GetComponent<CharacterStats>();
                    hit.transform.root.gameObject.GetComponent<EnemyAI>().AI_State_Chase();
                }
            }
            else if (hit.transform.gameObject.layer == 24)
            {
                // Layer 24: everything within 10 units of the hit point is checked. Unalerted
                // enemies get the alert sound, full alert and chase, and turrets retarget the
                // player.
                Collider[] colliders = Physics.OverlapSphere(hit.transform.position, 10);

                for (int j = 0; j < colliders.Length; j++)
                {
                    if (colliders[j].transform.GetComponent<CharacterStats>() && !colliders[j].transform.GetComponent<CharacterStats>().alert && colliders[j].transform.GetComponent<EnemyAI>())
                    {
                        EnemyAI enemyAI = colliders[j].transform.GetComponent<EnemyAI>();

                        if (SoundEffectsHelper.Instance.EnemySounds)
                        {
                            SoundEffectsHelper.Instance.EnemyFireEffect();
                        }

                        enemyAI.transform.GetComponent<CharacterStats>().alert = true;
                        enemyAI.transform.GetComponent<CharacterStats>().alertLevel = 100;
                        enemyAI.target = transform.GetComponent<CharacterStats>();
                        enemyAI.AI_State_Chase();

                    }
                    else if (colliders[j].transform.GetComponent<Turret>())
                    {
                        colliders[j].transform.GetComponent<Turret>().target = transform;
                    }

                }
            }
            
            // Runs after whichever branch handled the hit, and also when none did.
            WeaponEffects.Instance.ImpactEffects(hit.collider, hit.point, false, false, hit.normal);

        }
        Collider[] aroundPlayer;
        // Every shot, hit or miss, alerts unalerted enemies around the player within 20 or 28
        // units, using the same level list as the ally alerts.
        if (PlayerPrefs.GetInt("LevelSelected") == 1 || PlayerPrefs.GetInt("LevelSelected") == 2 ||
            PlayerPrefs.GetInt("LevelSelected") == 5 || PlayerPrefs.GetInt("LevelSelected") == 6
            || PlayerPrefs.GetInt("LevelSelected") == 9 || PlayerPrefs.GetInt("LevelSelected") == 10 ||
            PlayerPrefs.GetInt("LevelSelected") == 13 || PlayerPrefs.GetInt("LevelSelected") == 14 ||
            PlayerPrefs.GetInt("LevelSelected") == 16)
        {
            aroundPlayer = Physics.OverlapSphere(transform.position, 20);
        }
        else
        {
            aroundPlayer = Physics.OverlapSphere(transform.position, 28);
        }


        for (int j = 0; j < aroundPlayer.Length; j++)
        {
            // Only enemies not yet alert are switched; already-alert ones keep their current
            // target. Turrets are retargeted each time.
            if (aroundPlayer[j].transform.GetComponent<CharacterStats>() && !aroundPlayer[j].transform.GetComponent<CharacterStats>().alert && aroundPlayer[j].transform.GetComponent<EnemyAI>())
            {
                EnemyAI enemyAI = aroundPlayer[j].transform.GetComponent<EnemyAI>();

                enemyAI.transform.GetComponent<CharacterStats>().alert = true;
                enemyAI.transform.GetComponent<CharacterStats>().alertLevel = 100;
                enemyAI.target = transform.GetComponent<CharacterStats>();
                enemyAI.AI_State_Chase();

            }
            else if (aroundPlayer[j].transform.GetComponent<Turret>())
            {
                aroundPlayer[j].transform.GetComponent<Turret>().target = transform;
            }

        }


        // The second ray starts at bulletSpawnPoint2 but reuses shootDir, which was aimed from the
        // first spawn point, so the two rays run parallel.
        if (WeaponManager.Instance.newWeapon.WeaponLeftHand)
        {
            if (Physics.Raycast(bulletSpawnPoint2.position, shootDir, out hit, Mathf.Infinity, layerMask))
            {
                // The second gun deals a flat 50 to any CharacterStats not on layer 11. On a kill
                // it runs the same removal steps as the body branch, so the target must have an
                // EnemyAI.
                if (hit.transform.gameObject.layer != 11 && hit.transform.GetComponent<CharacterStats>())
                {
                    hit.transform.GetComponent<CharacterStats>().health -= 50f;
                
                    if (hit.transform.GetComponent<CharacterStats>().health <= 0f)
                    {
                        PlayerAutoTargetSight.Instance.DisableAutoTarget();

                        if (hit.transform.GetComponent<CharacterStats>().MainObjective)
                        {
                            hit.transform.GetComponentInChildren<PointCollision>().BulletHitObjective();
                        }

                        if (EnemyCount.Instance != null && hit.transform.GetComponent<CharacterStats>().EnemyNotDied &&
                            EnemyCount.Instance.KillAllEnemies)
                        {
                            hit.transform.GetComponent<CharacterStats>().EnemyNotDied = false;
                            EnemyCount.Instance.Counter -= 1;
                            if (EnemyCount.Instance.EnemyLeft)
                            {
                                EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                            }

                            if (EnemyCount.Instance.Counter <= 0)
                            {
                                EnemyCount.Instance.ActiveObjectivePanel();
                            }
                        }

                        if (hit.transform.GetComponent<bl_MiniMapItem>())
                        {
                            hit.transform.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                        }

                        if (hit.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(hit.transform.GetComponent<EnemyAI>()))
                        {
                            hit.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(hit.transform.GetComponent<EnemyAI>());
                        }

                        if (hit.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(hit.transform.GetComponent<EnemyAI>()))
                        {
                            hit.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(hit.transform.GetComponent<EnemyAI>());
                        }

                        hit.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(hit.transform.GetComponent<EnemyAI>());


                        hit.transform.GetComponent<CharacterStats>().KillCharacter();

                        RemoveFromDogSigth(hit.transform.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Invoked by name three seconds after the last tanker falls; it only forwards to the
    /// completion handler.
    /// </summary>
    void GameComplete()
    {
        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
    }

    /// <summary>
    /// obj must carry CharacterStats. Its object is cleared from the dog's current target, the
    /// sight's target and the tracking list, so the dog stops following a dead character.
    /// </summary>
    public void RemoveFromDogSigth(GameObject obj)
    {
        var go = obj.transform.GetComponent<CharacterStats>().gameObject;
        if(go.gameObject == DogScript.Instance.Target)
        {
            DogScript.Instance.Target = null;
        }

        if(go.gameObject == DogSigth.Instance.DogTarget)
        {
            DogSigth.Instance.DogTarget = null;
        }

        if(DogSigth.trackingTargets.Contains(go.GetComponent<CharacterStats>()))
        {
            DogSigth.trackingTargets.Remove(go.GetComponent<CharacterStats>());
        }
    }

    /// <summary>
    /// Lowers the weapon after the five-second wait. It uses slow IK, turns Aim off, and moves the
    /// shoulders to the non-aim holder if the weapon has one. Otherwise it clears
    /// TargetWieghtInverse, which makes the next shot take the 0.3 s delay.
    /// </summary>
    public void EasyPosition()
    {
        IK_Handler_Player.Instance.slerpSpeed = 2;
        StateManager.Instance.Aim = false;
        if (WeaponManager.Instance.newWeapon.IkHolderWithoutAim != null)
        {
            IK_Handler_Player.Instance.RightShoulderIkHandler = WeaponManager.Instance.newWeapon.IkHolderWithoutAim.transform.GetChild(0).gameObject;
            IK_Handler_Player.Instance.LeftShoulderIkHandler = WeaponManager.Instance.newWeapon.IkHolderWithoutAim.transform.GetChild(1).gameObject;

            IK_Handler_Player.Instance.init();
        }
        else
        {
            IK_Handler_Player.TargetWieghtInverse = false;
        }
    }

    /// <summary>
    /// Like EasyPosition but leaves Aim unchanged. Without a non-aim holder the clear is deferred
    /// through Invoke so a Fire in between can cancel it.
    /// </summary>
    public void EasyPositionAfterJump()
    {
        IK_Handler_Player.Instance.slerpSpeed = 2;

        if (WeaponManager.Instance.newWeapon.IkHolderWithoutAim != null)
        {
            IK_Handler_Player.Instance.RightShoulderIkHandler = WeaponManager.Instance.newWeapon.IkHolderWithoutAim.transform.GetChild(0).gameObject;
            IK_Handler_Player.Instance.LeftShoulderIkHandler = WeaponManager.Instance.newWeapon.IkHolderWithoutAim.transform.GetChild(1).gameObject;

            IK_Handler_Player.Instance.init();
        }
        else
        {
            // A zero-delay Invoke still runs on a later frame, which gives Fire's CancelInvoke a
            // chance to stop it.
            Invoke("EasyPistolAfterJump", 0f);
        }
    }

    void EasyPistolAfterJump()
    {
        IK_Handler_Player.TargetWieghtInverse = false;
    }

    void RemoveWatchAddButton()
    {
        ButtonController.Instance.WatchAddButtonObj.SetActive(false);
    }

    void DeactiveMuscleLight()
    {
        // Both muzzle lights are optional and hidden only when assigned.
        if(muzzleLight)
            muzzleLight.gameObject.SetActive(false);
    }

    void DeactiveMuscleLight2()
    {
        if (muzzleLight2)
            muzzleLight2.gameObject.SetActive(false);
    }

    void ReloadWaitFunc()
    {
        ReloadWait = false;
    }

    void DisableHeadShoot()
    {
        HeadShootObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Manual reload, skipped when the weapon's magazine is already full. It moves rounds from
    /// reserve into the magazine, updates the HUD, or shows the WatchAddButton when the reserve is
    /// empty.
    /// </summary>
    public void ReloadButton()
    {
        if (weaponManager.ReturnCurrentWeapon().weaponStats.curBullets != weaponManager.ReturnCurrentWeapon().weaponStats.maxBullets)
        {

            // Uses the weapon's own reserve and magazine, while the branch below tests the
            // carryingAmmo field; the two are expected to match.
            TotalBullets = WeaponManager.Instance.newWeapon.carryingAmmo + weaponManager.ReturnCurrentWeapon().weaponStats.curBullets;

            AddBullets = WeaponManager.Instance.newWeapon.carryingAmmo - weaponManager.ReturnCurrentWeapon().weaponStats.curBullets;

            ReloadWait = true;
            Invoke("ReloadWaitFunc", 1.0f);

            if (carryingAmmo > 0)
            {
                State.Reloading = true;
                int loaded = 0;
                // Example: capacity 30, cur 10, reserve 50 gives loaded 30 and a reserve of 60 -
                // 30 = 30. With reserve 15, TotalToFill is 20, loaded becomes 10 + 15 = 25 and the
                // reserve 25 - 25 = 0.
                if (magazineBullets < carryingAmmo)
                {
                    loaded = magazineBullets;
                }
                else
                {
                    int TotalToFill = weaponManager.ReturnCurrentWeapon().weaponStats.maxBullets - weaponManager.ReturnCurrentWeapon().weaponStats.curBullets;

                    // Fills what the magazine lacks, as far as the carried rounds go.
                    loaded = weaponManager.ReturnCurrentWeapon().weaponStats.curBullets + Mathf.Min(TotalToFill, carryingAmmo);
                }

                // The reserve is computed from TotalBullets rather than by subtraction from the
                // field, so rounds already in the magazine are not counted twice.
                carryingAmmo = TotalBullets - loaded;

                weaponManager.ReturnCurrentWeapon().weaponStats.curBullets = loaded;
                weaponManager.ReturnCurrentWeapon().carryingAmmo = carryingAmmo;
                CanvasWeaponText.GetComponent<Text>().text = WeaponManager.Instance.ReturnCurrentWeapon().weaponStats.curBullets + "/" + WeaponManager.Instance.ReturnCurrentWeapon().carryingAmmo;
                curBullets = loaded;
            }
            else
            {
                // With no reserve the same five-second WatchAddButton and once-per-hold click as
                // the automatic reload are used.
                ButtonController.Instance.WatchAddButtonObj.SetActive(true);
                Invoke("RemoveWatchAddButton", 5);

                if (OnlyOnceEmptyGunClip)
                {
                    CharacterAudioManager.Instance.PlayEffect("empty_gun");
                }

                OnlyOnceEmptyGunClip = false;
            }

            // Clears the model's shoot state whether or not rounds were loaded.
            if (modelAnim != null)
            {
                modelAnim.SetBool("Shoot", false);
            }
        }
    }
}

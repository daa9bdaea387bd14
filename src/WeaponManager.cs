using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//THIS SCRIPT IS RESPONSIBLE FOR THE WEAPON CHANGING PROCESS
//IT IS ALSO RESPONSIBLE FOR CHANGING GUN SOUNDS AND MUZZEL EFFECT DEPENDING
//ON THE CURRENT WEAPON
public class WeaponManager : MonoBehaviour {
    
    public int MaxWeapons = 0;
    public List<WeaponReferenceBase> Weapons = new List<WeaponReferenceBase>(); //THIS IS OUR WEAPON LIST, WE DECLARE EVERY WEAPON IN THE GAME HERE
    public List<WeaponReferenceBase> AvailableWeapons = new List<WeaponReferenceBase>(); //THIS IS THE WEAPON DISPLAY IN THE INVENTORY- WE WILL USE THIS LIST-

    public int WeaponIndex = 0; //THIS TELLS US WHAT WEAPON WE ARE USING AT DIFFERNT TIMES
    private WeaponReferenceBase currentWeapon; //USED TO TELL US WHAT WEAPON WE ARE CURRENTLY USING

    private IK_Handler_Player playerIK;
    [HideInInspector]
    public int counter = 0;
    private HandleShooting handleShooting; //REFERENCE TO THE PLAYERS SHOOTING SCRIPT


     public static WeaponManager Instance;
      [HideInInspector]
      public WeaponReferenceBase newWeapon; //THE WEAPON THAT YOU ARE TRYING TO SWITCH TO

    //GETS THE SELECTED WEAPONS AND STORES THEM IN THE AVAILABLE WEAPONS LIST
    bool FirstTime = true;
    public GameObject CanvasWeaponText, CanvasWeaponImage;

    /// <summary>
    /// SETS INSTANCE, SO WEAPONMANAGER.INSTANCE STAYS NULL UNTIL INIT RUNS. WEAPONS MUST HOLD AT
    /// LEAST 17 ENTRIES, SINCE THE MAPPINGS BELOW REACH INDEX 16.
    /// </summary>
    public void Init()
    {

        Instance = this;
        playerIK = GetComponent<IK_Handler_Player>();
        handleShooting = GetComponent<HandleShooting>();

        // SECONDARY CHOICE: A STORED 1-8 MAPS TO WEAPONS INDEX 0-7. ANY OTHER VALUE, INCLUDING A
        // MISSING KEY (READ AS 0), LEAVES WEAPONINDEX AS IT WAS.
        if(PlayerPrefs.GetInt("SWeaponSelectedIndex") == 1)
        {
            WeaponIndex = 0;
        }else if(PlayerPrefs.GetInt("SWeaponSelectedIndex") == 2)
        {
            WeaponIndex = 1;
        }else if(PlayerPrefs.GetInt("SWeaponSelectedIndex") == 3)
        {
            WeaponIndex = 2;
        }else if(PlayerPrefs.GetInt("SWeaponSelectedIndex") == 4)
        {
            WeaponIndex = 3;
        }

        if(PlayerPrefs.GetInt("SWeaponSelectedIndex") == 5)
        {
            WeaponIndex = 4;
        }
        else if (PlayerPrefs.GetInt("SWeaponSelectedIndex") == 6)
        {
            WeaponIndex = 5;
        }
        else if (PlayerPrefs.GetInt("SWeaponSelectedIndex") == 7)
        {
            WeaponIndex = 6;
        }
        else if (PlayerPrefs.GetInt("SWeaponSelectedIndex") == 8)
        {
            WeaponIndex = 7;
        }
        // THIS ENTRY BECOMES AVAILABLEWEAPONS SLOT 0 IF THE LIST STARTS EMPTY.
        AvailableWeapons.Add(Weapons[WeaponIndex]);

        // PRIMARY CHOICE: 1-8 MAP TO INDEXES 9-16 OUT OF ORDER (1 IS 16, 2 IS 9). INDEX 8 IS NEVER
        // PICKED. AN UNMAPPED VALUE REUSES THE SECONDARY INDEX.
        if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 1)
        {
            WeaponIndex = 16;
        }
        else if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 2)
        {
            WeaponIndex = 9;
        }
        else if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 3)
        {
            WeaponIndex = 12;
        }
        else if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 4)
        {
            WeaponIndex = 10;
        }
        else if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 5)
        {
            WeaponIndex = 11;
        }
        else if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 6)
        {
            WeaponIndex = 15;
        }
        else if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 7)
        {
            WeaponIndex = 13;
        }
        else if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 8)
        {
            WeaponIndex = 14;
        }
        AvailableWeapons.Add(Weapons[WeaponIndex]);

        // HIDES EVERY MODEL SO THAT ONLY THE SWITCHED-TO WEAPON ENDS UP VISIBLE. EVERY WEAPONS
        // ENTRY NEEDS A NON-NULL WEAPONMODEL.
        DisableAllWeapons();

        if (PlayerPrefs.GetInt("LevelSelected") == 1)
        {
            // SWITCHWEAPON TAKES AN AVAILABLEWEAPONS SLOT. WITH TWO AVAILABLE WEAPONS, 6 IS ABOVE
            // THE LAST SLOT AND FALLS BACK TO SLOT 0.
            SwitchWeapon(6);
        }
        else
        {
            // WEAPONINDEX HOLDS A WEAPONS LIST INDEX HERE. AS A SLOT, A VALUE SUCH AS 16 FALLS
            // BACK TO SLOT 0 WHEN TWO WEAPONS ARE AVAILABLE.
            SwitchWeapon(WeaponIndex);
            ButtonController.NextWeapon = true;
        }

    }

    //DISABLED ALL WEAPON MODELS
    void DisableAllWeapons()
    {
        for (int i = 0; i < Weapons.Count; i++)
        {
            Weapons[i].weaponModel.SetActive(false);
        }
    }
    
    
    //THIS IS REALLY IMPORTANT
    //THIS IS USED TO SWITCH BETWEEN DIFFERENT TYPES OF WEAPONS
    public void SwitchWeapon(int desiredIndex)
    {
        

        //FALL BACK TO THE FIRST WEAPON IF THE INDEX IS OUT OF RANGE
        if (desiredIndex > AvailableWeapons.Count - 1)
        {
            desiredIndex = 0;
            WeaponIndex = 0;
        }
        
        // THE LOOKUP IS BY ID, SO IF TWO SLOTS SHARE AN ID, THE FIRST SLOT'S WEAPON IS USED. A
        // NEGATIVE INDEX HAS NO FALLBACK.
        WeaponReferenceBase desiredWeapon = ReturnWeaponWithID(AvailableWeapons[desiredIndex].weaponID);
        SwitchWeaponWithTargetWeapon(desiredWeapon);

        //NEW WEAPON INDEX IS THE NEW WEAPON THAT WE WANTED TO SWITCH TO
        WeaponIndex = desiredIndex;
    }

    //RETURNS A WEAPON WITH ITS ID FROM THE WEAPON LIST
    public WeaponReferenceBase ReturnWeaponWithID(string weaponID)
    {
        //KEEPS TRACK OF WEAPONS WITHIN FOR LOOP
        WeaponReferenceBase weaponReference = null;

        // ONLY AVAILABLEWEAPONS IS SEARCHED, NOT WEAPONS. THE MATCH IS EXACT AND CASE-SENSITIVE.
        // THE FIRST MATCH WINS, AND NULL IS RETURNED IF NONE MATCHES.
        for (int i = 0; i < AvailableWeapons.Count; i++)
        {
            
            //IF OUR NEW WEAPON ID IS EQUAL TO ONE OF THE ID`S ON THE WEAPON LIST
            if (string.Equals(AvailableWeapons[i].weaponID, weaponID))
            {
                weaponReference = AvailableWeapons[i];
                break;
            }

        }
        
        //RETURNS OUR NEW WEAPON
        return weaponReference;
    }

    //RETURNS WHATEVER WEAPON IS CURRENTLY IN USE
    public WeaponReferenceBase ReturnCurrentWeapon()
    {
        return currentWeapon;
    }

    //SWITCHES WEAPONS WITH THE CURRENT TARGET WEAPON. THIS IS DONE TO UPDATE THE BULLET TEXT, CASINGS, STATS, ETC
    public void SwitchWeaponWithTargetWeapon(WeaponReferenceBase targetWeapon)
    {
        //CHECKS IF A WEAPON IS IN USE ALREADY
        if (currentWeapon != null && currentWeapon.weaponModel != null)
        {
            //IF YES, NO LONGER USE THAT WEAPON
            currentWeapon.weaponModel.SetActive(false);
            // IKHOLDER IS NOT NULL-CHECKED HERE, SO EVERY WEAPON THAT CAN BECOME CURRENT NEEDS
            // ONE.
            currentWeapon.ikHolder.SetActive(false);
            //IF THERE IS ANY EXTRA MODELS FOR A TWO HANDED WEAPON, DISABLE IT
            if (currentWeapon.twoHandedWeapon.weaponModel != null)
            {
                currentWeapon.twoHandedWeapon.weaponModel.SetActive(false);
            }
        }

        //NEW WEAPON BECOMES THE WEAPON YOU WANTED TO SWITCH TO
        newWeapon = targetWeapon;

        //THE NEW WEAPON THAT DOES NOT HAVE A LEFT HAND
        if (newWeapon.weaponID == "Colt" || newWeapon.weaponID == "UZI" || newWeapon.weaponID == "Skorpion" || newWeapon.weaponID == "DesertEagle" || newWeapon.weaponID == "FiveSen" || newWeapon.weaponID == "Berreta" || newWeapon.weaponID == "Sig" || newWeapon.weaponID == "M92" || newWeapon.weaponID == "Uzi" || newWeapon.weaponID == "Eagle" )
        {
            // ONE-HANDED IDS. MATCHING IS EXACT, SO "UZI" AND "Uzi" ARE SEPARATE ENTRIES. AN ID IN
            // NEITHER LIST SKIPS ALL POSE, ANIMATION AND IK SETUP BUT STILL GETS STATS BELOW. THE
            // FIRST SWITCH (FROM INIT) SKIPS THE CHANGE ANIMATION.
            if(!FirstTime)
            {
            // ZEROING BOTH TARGET AND CURRENT WEIGHT DROPS THE AIM AT ONCE INSTEAD OF BLENDING IT
            // DOWN.
            IK_Handler_Player.Instance.targetAimWeight = 0;
            IK_Handler_Player.Instance.curAimWeight = 0;
            AnimationControl.Instance.anim.SetLayerWeight(1,1);
            // WHILE LAYING DOWN, THE CLIPS ARE NOT PLAYED, BUT THE CHANGEWEAPON BOOL IS STILL SET.
            if(!StateManager.Instance.layingdown)
            {
            AnimationControl.Instance.anim.Play("Empty");
            AnimationControl.Instance.anim.Play("ChangeWeapon");
            }
            AnimationControl.Instance.anim.SetBool("ChangeWeapon",true);
            }
            FirstTime = false;
            PistolLocomotion();
            ButtonController.Instance.TwoGunButtonObj.gameObject.SetActive(true);

            //CHANGE THE WEIGHT DEPENDING ON THE WEAPON
            IK_Handler_Player.CurAimWeightSpeed = 2;
            // CLEARED FIRST SO THAT IT IS TRUE ONLY WHEN A SECOND MODEL EXISTS AND WEAPONLEFTHAND
            // IS SET.
            IK_Handler_Player.TwoHandedWeapon = false;
            
            //SINCE WE ARE USING A TWO HANDED WEAPON NOW, ENABLE THE 2ND WEAPON SKINS
            //IF IT EXIST
            if (newWeapon.twoHandedWeapon.weaponModel != null && newWeapon.WeaponLeftHand == true)
            {
                newWeapon.twoHandedWeapon.weaponModel.SetActive(true);
                IK_Handler_Player.TwoHandedWeapon = true;
            }

            IK_Handler_Player.TargetWieghtInverse = false;

        }
        //DOES OUR NEW WEAPON HAVE A LEFT HAND
        else if (newWeapon.weaponID == "AR15" || newWeapon.weaponID == "G36" || newWeapon.weaponID == "FNScar" || newWeapon.weaponID == "Bar" || newWeapon.weaponID == "M3" || newWeapon.weaponID == "Bozoka"  || newWeapon.weaponID == "Ak47" || newWeapon.weaponID == "Mp5" || newWeapon.weaponID == "HMG" || newWeapon.weaponID == "HMG2" || newWeapon.weaponID == "RPK")
        {
            print("new Weapon ID : " + newWeapon.weaponID);
            if(!FirstTime)
            {
            IK_Handler_Player.Instance.targetAimWeight = 0;
            IK_Handler_Player.Instance.curAimWeight = 0;
            AnimationControl.Instance.anim.SetLayerWeight(1,1);
            if(!StateManager.Instance.layingdown)
            {
            AnimationControl.Instance.anim.Play("Empty");
            AnimationControl.Instance.anim.Play("ChangeWeapon");
            }
            AnimationControl.Instance.anim.SetBool("ChangeWeapon",true);
            }
            FirstTime = false;
            RifleLocomotion();
            ButtonController.Instance.TwoGunButtonObj.gameObject.SetActive(false);
            //CHANGE THE WEIGHT DEPENDING ON THE WEAPON
            IK_Handler_Player.CurAimWeightSpeed = 3;
            IK_Handler_Player.TwoHandedWeapon = true;
              // IKHOLDERWITHOUTAIM NEEDS AT LEAST TWO CHILDREN: CHILD 0 IS THE RIGHT SHOULDER AND
              // CHILD 1 IS THE LEFT.
              IK_Handler_Player.Instance.RightShoulderIkHandler = newWeapon.IkHolderWithoutAim.transform.GetChild(0).gameObject;
            IK_Handler_Player.Instance.LeftShoulderIkHandler = newWeapon.IkHolderWithoutAim.transform.GetChild(1).gameObject;
            IK_Handler_Player.TargetWieghtInverse =true;
            IK_Handler_Player.Instance.init();
        }


        //ENABLE  NEW WEAPON STATS AND STUFF AFTER YOU CHANGED THE CURRENT WEAPON
        if (newWeapon.ikHolder != null)
        {
            newWeapon.ikHolder.SetActive(true);
        }

        //GET STATS FROM THE NEW WEAPON WE ARE USING
        handleShooting.fireRate = newWeapon.weaponStats.fireRate;

        //ANIMATOR
        if (newWeapon.ikHolder != null)
        {
            // WITHOUT AN IKHOLDER, WEAPONANIM KEEPS THE PREVIOUS WEAPON'S ANIMATOR.
            handleShooting.weaponAnim = newWeapon.ikHolder.GetComponent<Animator>();
        }

        //SET OUR BULLET SPAWN POINT TO THE BULLET SPAWN POINT OF THE CURRENT WEAPON
        handleShooting.bulletSpawnPoint = newWeapon.bulletSpawner;

        //GET CURRENT BULLET STATS DEPENDING ON THE GUN
        handleShooting.curBullets = newWeapon.weaponStats.curBullets;
        handleShooting.magazineBullets = newWeapon.weaponStats.maxBullets;
        handleShooting.caseSpawn = newWeapon.casingSpawner;
        handleShooting.muzzle = newWeapon.muzzle;
        // MUZZLELIGHT MUST BE NON-NULL. IT STARTS HIDDEN ON EVERY SWITCH.
        newWeapon.muzzleLight.gameObject.SetActive(false);
        handleShooting.muzzleLight = newWeapon.muzzleLight;
        handleShooting.GunSound = newWeapon.weaponStats.shootSound;
        // THE AMMO COUNTS ARE COPIED AS INTS, SO LATER CHANGES IN HANDLESHOOTING DO NOT REACH THIS
        // WEAPON ENTRY THROUGH THESE FIELDS.
        handleShooting.carryingAmmo = newWeapon.carryingAmmo;


        //MODEL
        if (newWeapon.weaponModel)
        {
            newWeapon.weaponModel.SetActive(true);
        }
      
        //IF THIS WEAPON HAS A SECOND MODEL, KEEP TRACK OF THESE THINGS (FOR SHOOTING PURPOSES)
        if (newWeapon.twoHandedWeapon.weaponModel != null)
        {
            // THESE ARE ONLY OVERWRITTEN WHEN A SECOND MODEL EXISTS. OTHERWISE THEY KEEP THE LAST
            // TWO-MODEL WEAPON'S VALUES.
            handleShooting.bulletSpawnPoint2 = newWeapon.twoHandedWeapon.bulletSpawner;
            handleShooting.caseSpawn2 = newWeapon.twoHandedWeapon.casingSpawner;
            handleShooting.casingPrefab2 = newWeapon.twoHandedWeapon.casingPrefab;
            handleShooting.muzzle2 = newWeapon.twoHandedWeapon.muzzle;
            handleShooting.muzzleLight2 = newWeapon.twoHandedWeapon.muzzleLight;
        }


        //SET THE TARGET WEAPON TO THE NEW CURRENT WEAPON
        currentWeapon = newWeapon;

        // SHOWS THE STORED WEAPON VALUES, E.G. 30 CURBULLETS AND 90 CARRYINGAMMO GIVE "30/90".
        CanvasWeaponText.GetComponent<Text>().text = newWeapon.weaponStats.curBullets + "/" + newWeapon.carryingAmmo;
        // AN ICON IS MATCHED BY CHILD NAME EQUAL TO WEAPONID. NO ICON SHOWS IF NO CHILD MATCHES.
        for(int i =0; i < CanvasWeaponImage.transform.childCount; i++)
        {
            if(CanvasWeaponImage.transform.GetChild(i).gameObject.name == newWeapon.weaponID)
            {
                CanvasWeaponImage.transform.GetChild(i).gameObject.SetActive(true);
            }else
            {
                CanvasWeaponImage.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// RE-RUNS THE FULL SWITCH FOR THE CURRENT SLOT, SO AFTER THE FIRST SWITCH IT ALSO REPLAYS THE
    /// CHANGE ANIMATION AND RESETS AIM WEIGHTS.
    /// </summary>
    public void UpdateCanvasBullets()
    {
        // WEAPONINDEX MUST BE A VALID AVAILABLEWEAPONS SLOT, SINCE THERE IS NO FALLBACK HERE.
        WeaponReferenceBase desiredWeapon = ReturnWeaponWithID(AvailableWeapons[WeaponIndex].weaponID);
        SwitchWeaponWithTargetWeapon(desiredWeapon);
        CanvasWeaponText.GetComponent<Text>().text = ReturnCurrentWeapon().weaponStats.curBullets + "/" + ReturnCurrentWeapon().carryingAmmo;
    }

    void PistolLocomotion()
    {
        AnimationControl.Instance.GetComponent<Animator>().SetBool("RifleLocomotion",false);
        AnimationControl.Instance.GetComponent<Animator>().SetBool("PistolLocomotion",true);
    }
    void RifleLocomotion()
    {
        AnimationControl.Instance.GetComponent<Animator>().SetBool("PistolLocomotion",false);
        AnimationControl.Instance.GetComponent<Animator>().SetBool("RifleLocomotion",true);
    }


    //THIS IS OUR WEAPON REFERENCE BLUEPRINT, YOU NEED THIS FOR THE SCRIPT TO RUN SMOOTHLY
    //WHEN ADDING A GUN, YOU JUST ADD IT AS A NEW TYPE "WEAPONREFERENCEBASE"
    [System.Serializable]
    public class WeaponReferenceBase
    {
        public string weaponID; //THE COLT, SNIPER, FAMAS, M4A1, ETC
        public GameObject weaponModel; //3D GUN MODEL
        public Animator modelAnimator; //THE ANIMATOR TO CONTROL OUR GUNS ANIMATIONS
        public GameObject ikHolder; //AN EMPTY IK REF TRANSFORM (IMPORTANT)
        /// <summary>
        /// ONLY READ FOR RIFLE-BRANCH IDS, WHICH NEED ITS FIRST TWO CHILDREN.
        /// </summary>
        public GameObject IkHolderWithoutAim;
        public ParticleSystem[] muzzle; //MUZZEL EFFECT FOR SHOOTING
        public GameObject muzzleLight; //LIGHT FOR SHOOTING
        public Transform bulletSpawner; //THE BULLET RAYCAST SOURCE (WEAPON MODEL BARREL SHOULD BE CHILD OF THIS GAMEOBJECT)
        public Transform casingSpawner; //SOURCE OF OUR BULLET CASINGS AT THE POINT OF CASING JECTOR
        public WeaponStats weaponStats; //CONTAINS CURRENT AND MAX BULLETS AS WELL AS OUR FIRE RATE
        public GameObject casingPrefab; //THE PREFAB FOR THE BULLET CASING PFX
        public int carryingAmmo;
        public int maxAmmo;
        /// <summary>
        /// MUST BE NON-NULL ON EVERY ENTRY, BECAUSE ITS WEAPONMODEL IS READ ON EVERY SWITCH.
        /// </summary>
        public TwoHandedWeapon twoHandedWeapon; //THE PROP ONLY NEEDED IF YOU ARE USNIG TWO HANDED 3D GUN MODEL (DONT NEED TO CHECK ANYTHING HERE)
        public GameObject pickablePrefab;
        public bool LightWeightWeapon;
        public bool WeaponLeftHand;
        public float Damage;


    }


    //ONLY CHECKED IF FOR EXAMPLE YOU ARE USING A M4A1 GUN WHICH HAS 2 GUN MODELS (THE DESERTEAGLE IGNORES THIS CLASS COMPLETLY, THE DESERTEAGLE STILL NEEDS THE STATS AND SPAWN POINT VARIABLES)
    [System.Serializable]
    public class TwoHandedWeapon
    {
        public GameObject weaponModel;
        public Animator modelAnimator;
        public ParticleSystem[] muzzle;
        public GameObject muzzleLight;
        public Transform bulletSpawner;
        public Transform casingSpawner;
        public GameObject casingPrefab;
    }

    [System.Serializable]
    public class WeaponStats
    {
        public int curBullets;
        public int maxBullets;
        public float fireRate;
        public AudioSource shootSound;
    }
}

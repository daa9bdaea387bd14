using UnityEngine;

/// <summary>
/// The player's states. On the player with WeaponManager and HandleShooting: it starts both when the player starts
/// and ticks HandleShooting every frame (neither has an Update of its own).
/// Jump: prepareToJump (set by the jump button) plays the animator state "Dive"; when the animator reaches "Lying"
/// (OverridingGetUp sits on it) layingdown is set; the "GetUp" trigger leads to "GettingUp", while which GetingUp is
/// set; leaving it the player stands again and the jump button comes back.
/// </summary>
public class StateManager : MonoBehaviour {

    public static StateManager Instance;

    public bool Aim;
    public bool Shoot;
    public bool Run;
    public bool Reloading;
    public bool ChangeWeapon;
    public bool GetingUp;
    public bool prepareToJump;
    public bool layingdown;
    public bool OnGround;

    // How long a weapon switch lasts (ChangeWeapon stays true meanwhile).
    public float changeWeaponTime = 0.5f;

    WeaponManager weaponManager;
    HandleShooting handleShooting;

    void Awake()
    {
        Instance = this;
        weaponManager = GetComponent<WeaponManager>();
        handleShooting = GetComponent<HandleShooting>();
    }

    void Start()
    {
        weaponManager.Init();
        handleShooting.Init();
    }

    void Update()
    {
        // A reload lasts as long as HandleShooting's reload wait.
        if (Reloading && !HandleShooting.ReloadWait)
            Reloading = false;

        if ((ButtonController.NextWeapon || ButtonController.PrevWeapon) && !ChangeWeapon)
        {
            // SwitchWeapon takes an AvailableWeapons slot and has no fallback below 0, so the step wraps here.
            int count = weaponManager.AvailableWeapons.Count;
            int step = ButtonController.NextWeapon ? 1 : -1;
            ChangeWeapon = true;
            weaponManager.SwitchWeapon((weaponManager.WeaponIndex + step + count) % count);
            ButtonController.NextWeapon = false;
            ButtonController.PrevWeapon = false;
            Invoke("EndChangeWeapon", changeWeaponTime);
        }

        Jump();
        // The player leaves the ground only in the dive; getting up does not count as standing on it either.
        OnGround = !prepareToJump && !GetingUp;

        handleShooting.Tick();
    }

    void Jump()
    {
        Animator anim = AnimationControl.Instance.anim;
        if (prepareToJump)
        {
            if (InState(anim, "Lying"))
            {
                prepareToJump = false;
                layingdown = true;
            }
            else if (!InState(anim, "Dive"))
            {
                anim.Play("Dive");
            }
        }
        else if (layingdown && !InState(anim, "Lying"))
        {
            layingdown = false;
            GetingUp = true;
        }

        if (GetingUp && !InState(anim, "GettingUp"))
        {
            GetingUp = false;
            ButtonController.Instance.JumpButtonObj.SetActive(true);
        }
    }

    bool InState(Animator anim, string state)
    {
        return anim.GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    void EndChangeWeapon()
    {
        ChangeWeapon = false;
        AnimationControl.Instance.anim.SetBool("ChangeWeapon", false);
    }
}

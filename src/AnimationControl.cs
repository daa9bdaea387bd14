using UnityEngine;

/// <summary>
/// Holds the player's Animator (on the same object) and keeps its "OnGround" bool in step with StateManager.OnGround.
/// </summary>
public class AnimationControl : MonoBehaviour {

    public static AnimationControl Instance;

    public Animator anim;
    // Body mass while lying, so nothing pushes the lying player around (OverridingGetUp sets 1 again).
    public float lyingMass = 100;

    void Awake()
    {
        Instance = this;
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        anim.SetBool("OnGround", StateManager.Instance.OnGround);
    }

    public void IncreaseMass()
    {
        GetComponent<Rigidbody>().mass = lyingMass;
    }

    /// <summary>
    /// Drops the upper-body layers (weapon change, standing fire, pistol equip) so the dive plays on the whole body.
    /// </summary>
    public void NormalPosition()
    {
        anim.SetLayerWeight(1, 0);
        anim.SetLayerWeight(2, 0);
        anim.SetLayerWeight(3, 0);
    }
}

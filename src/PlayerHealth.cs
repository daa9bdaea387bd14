using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HealthBar.fillAmount is the player's health (1 full, 0 dead). Whatever hurts the player lowers it and calls Died()
/// at 0: the player dies once, with the death sound and animation, and ButtonScript shows the game over.
/// </summary>
public class PlayerHealth : MonoBehaviour {

    public Image HealthBar;
    public AudioSource DeathSound;

    bool dead;

    public void Died()
    {
        if (dead)
            return;
        dead = true;

        // Enemies stop firing at a character whose health is 0.
        GetComponent<CharacterStats>().health = 0;
        DeathSound.Play();
        AnimationControl.Instance.anim.Play("Dead");
        // The dead player no longer moves or shoots.
        GetComponent<PlayerControl>().enabled = false;
        GetComponent<StateManager>().enabled = false;
        ButtonScript.Instance.GameOverFunc();
    }
}

/*
 * Update aims the turret and times the shots; Fire looks up the target's PlayerHealth on every
 * shot and works directly on its health bar's fill.
 */
using UnityEngine;

/// <summary>
/// Turns toward target and, while it is in range, fires at fireRate, taking Damage off the
/// player's health bar.
/// </summary>
public class Turret : MonoBehaviour
{
    public Transform target;
    public float turnSpeed = 2f;
    public float range = 40f;
    public float fireRate = 1f;
    public float Damage = 0.02f;
    public AudioSource FireSound;
    float timer;

    void Update()
    {
        if (!target)
            return;
        Vector3 dir = target.position - transform.position;
        dir.y = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), Time.deltaTime * turnSpeed);

        timer += Time.deltaTime;
        // timer keeps growing while the target is out of range, so a shot comes as soon as the
        // target steps back in.
        if (timer >= fireRate && Vector3.Distance(transform.position, target.position) <= range)
        {
            timer = 0;
            Fire();
        }
    }

    void Fire()
    {
        PlayerHealth playerHealth = target.GetComponent<PlayerHealth>();
        if (playerHealth.HealthBar.fillAmount <= 0)
            return;
        if (FireSound)
            FireSound.Play();
        // With the default Damage of 0.02, a full bar takes 50 hits, which at fireRate 1 is one
        // hit per second.
        playerHealth.HealthBar.fillAmount -= Damage;
        if (playerHealth.HealthBar.fillAmount <= 0)
            playerHealth.Died();
    }
}

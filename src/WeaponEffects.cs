using UnityEngine;

/// <summary>
/// Spawns the explosion and bullet-impact effect prefabs, each removed after LifeTime seconds.
/// </summary>
public class WeaponEffects : MonoBehaviour
{
    public static WeaponEffects Instance;

    public GameObject Explosion;
    public GameObject Impact;
    public AudioClip ExplosionSound;
    public float LifeTime = 3f;

    void Awake()
    {
        Instance = this;
    }

    public void ExplosionEffect(Vector3 position)
    {
        Destroy(Instantiate(Explosion, position, Quaternion.identity), LifeTime);
        if (ExplosionSound)
            AudioSource.PlayClipAtPoint(ExplosionSound, position, 1f);
    }

    // The two flags are passed false by the only caller and change nothing here.
    public void ImpactEffects(Collider hitCollider, Vector3 point, bool flag1, bool flag2, Vector3 normal)
    {
        Destroy(Instantiate(Impact, point, Quaternion.LookRotation(normal)), LifeTime);
    }
}

using UnityEngine;

public class DestroyTank : MonoBehaviour
{
    public GameObject Model;
    public GameObject DestroyedModel;
    bool destroyed;

    // Swaps the intact tank for the destroyed one, once, with an explosion.
    public void DestroyedTank()
    {
        if (destroyed)
            return;
        destroyed = true;
        Model.SetActive(false);
        DestroyedModel.SetActive(true);
        WeaponEffects.Instance.ExplosionEffect(transform.position);
    }
}

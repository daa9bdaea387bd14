using UnityEngine;

public class ModelDestroy : MonoBehaviour
{
    public bool Tanker;
    public GameObject Model;
    public GameObject DestroyedModel;
    bool destroyed;

    // Swaps the intact model for the destroyed one, once, with an explosion.
    public void DestroyModel()
    {
        if (destroyed)
            return;
        destroyed = true;
        Model.SetActive(false);
        DestroyedModel.SetActive(true);
        WeaponEffects.Instance.ExplosionEffect(transform.position);
    }
}

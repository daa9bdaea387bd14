/*
 * Weapon pickup: when a collider on layer 11 enters its trigger, it adds the weapon at WeaponIndex
 * to the available weapons, switches to it, sets NextWeapon, removes its minimap icon and destroys
 * itself.
 */
using UnityEngine;

public class EquibWeapon : MonoBehaviour
{
    public int WeaponIndex;
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == 11)
        {
            SoundEffectsHelper.Instance.AmmoPickupSoundEffect();
            WeaponManager.Instance.AvailableWeapons.Add(WeaponManager.Instance.Weapons[WeaponIndex]);
            WeaponManager.Instance.SwitchWeapon(WeaponIndex);
            ButtonController.NextWeapon = true;
            GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Destroy(gameObject);
        }
    }
}

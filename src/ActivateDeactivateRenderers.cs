/*
 * Enables or disables every listed mesh renderer once per raised flag, then lowers that flag, even
 * in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ActivateDeactivateRenderers : MonoBehaviour
{
    public bool activate;
    public bool deActivate;

    public MeshRenderer[] meshRens;


    void Update()
    {
        if (activate)
        {
            foreach (var item in meshRens)
            {
                item.enabled = true;
            }
            activate = false;
        }
        // This is checked after activate, so if both flags are set in one frame the renderers end
        // up disabled.
        if (deActivate)
        {
            foreach (var item in meshRens)
            {
                item.enabled = false;
            }
            deActivate = false;
        }
    }
}

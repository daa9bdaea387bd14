// Stand-in for bl_MiniMapItem (MiniMap asset, a target's marker on the minimap): only what src/ calls.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    // Takes the marker off the minimap: the component goes.
    public void DestroyItem(bool inmediate)
    {
        Destroy(this);
    }
}

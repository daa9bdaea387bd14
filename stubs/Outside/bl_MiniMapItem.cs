// Stand-in for bl_MiniMapItem (MiniMap asset, a target's marker on the minimap): only what src/ calls.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    // Whether the target's marker is on the minimap.
    public bool marked = true;

    // Takes the marker off the minimap; the component stays, as callers enable it again later.
    public void DestroyItem(bool inmediate)
    {
        marked = false;
    }
}

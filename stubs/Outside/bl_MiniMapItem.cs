// Stand-in for bl_MiniMapItem (MiniMap asset, a target's marker on the minimap): only what src/ calls.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    // Takes the marker off the minimap, which is not drawn here; the component stays, as callers enable it again later.
    public void DestroyItem(bool inmediate)
    {
    }
}

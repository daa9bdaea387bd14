using UnityEngine;

public class TankerCount : MonoBehaviour
{
    // Tankers left in the level: each direct child of this object is one tanker.
    public static int Count;

    void Awake()
    {
        Count = transform.childCount;
    }
}

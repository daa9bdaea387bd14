using UnityEngine;

public class PointsCollection
{
    // The point being gone to now.
    public static GameObject Object;
}

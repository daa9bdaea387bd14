/*
 * Base component that tags a point of interest as a dead body, unconscious, or other.
 */
using UnityEngine;

public class POI_Base : MonoBehaviour
{
    public POIType poiType;

    public enum POIType
    {
        deadbody,
        unconsious,
        other
    }
}

/*
 * Holds the front and back cover slots for one position. At start, each back slot is flagged as a
 * back position.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoverPosition : MonoBehaviour
{

    public List<CoverBase> FrontPositions = new List<CoverBase>();
    public List<CoverBase> BackPositions = new List<CoverBase>();

    void Start()
    {
        for (int i = 0; i < BackPositions.Count; i++) 
        {
            // Only back slots are set here; front slots keep whatever backPos value the inspector
            // gave them.
            BackPositions[i].backPos = true;
        }
    }

}

[System.Serializable]
public class CoverBase
{
    public bool occupied;
    public Transform positionObject;
    public bool backPos;
}

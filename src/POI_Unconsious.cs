/*
 * At start, registers itself as enableOnUnconsious on the nearest CharacterStats at or above it,
 * then disables itself.
 */
using UnityEngine;

public class POI_Unconsious : POI_Base
{

    public CharacterStats owner;

    void Start()
    {
        owner = GetComponentInParent<CharacterStats>();
        owner.enableOnUnconsious = this;

        enabled = false;
    }
}

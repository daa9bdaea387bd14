/*
 * At start, registers itself as enableOnDeath on the nearest CharacterStats at or above it, then
 * disables itself.
 */
using UnityEngine;

public class POI_Deadbody : POI_Base
{
    public CharacterStats owner;

	void Start ()
    {
        owner = GetComponentInParent<CharacterStats>();
        owner.enableOnDeath = this;

        enabled = false;
    }
}

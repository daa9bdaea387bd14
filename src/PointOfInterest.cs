/*
 * Tracks the CharacterStats inside its trigger. When createPointOfInterest is raised, it sends
 * each tracked character to alert at this object's position, then lowers the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PointOfInterest : MonoBehaviour
{

    public bool createPointOfInterest;

    public List<CharacterStats> affectedChars = new List<CharacterStats>(); 

    void Update ()
    {
		if(createPointOfInterest)
        {
            for (int i = 0; i < affectedChars.Count; i++)
            {
                affectedChars[i].ChangeToAlert(transform.position);
            }

            createPointOfInterest = false;
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // The Contains check keeps each character in the list at most once.
        if(other.GetComponent<CharacterStats>() && !affectedChars.Contains(other.GetComponent<CharacterStats>()))
        {
            affectedChars.Add(other.GetComponent<CharacterStats>());
        }
    }
    void OnTriggerExit(Collider other)
    {
        // The character is removed on the first exit of any of its colliders.
        if (other.GetComponent<CharacterStats>() && affectedChars.Contains(other.GetComponent<CharacterStats>()))
        {
            affectedChars.Remove(other.GetComponent<CharacterStats>());
        }
    }
}

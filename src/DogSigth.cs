using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// trackingTargets is static, so it outlives this component. Its entries can be destroyed objects,
/// which Tick skips.
/// </summary>
public class DogSigth : MonoBehaviour
{
    public static DogSigth Instance;
    // A container of tracking targets used to set tracking reference point
    public static List<CharacterStats> trackingTargets = new List<CharacterStats>();

    public GameObject DogTarget;       //if target when clicking get it

    public GameObject DogAttackButton;     //Button for if target exists enables

    public GameObject Dog;           //Sense for dog
    public float PlayerSight;
    Vector3 direction;
    // Just for Optimization not to create Local Vars
    public void Init()
    {
        Instance = this;
    }

    // Tick Function created for enemies for FRAME Rate Optimization
    public void Tick()
    {
        // The first tracked enemy within PlayerSight degrees of the parent's forward becomes
        // DogTarget, but only while DogTarget is empty. It then stays chosen even after leaving
        // that angle, until a trigger exit or a kill clears it. A value of 60 gives a 120-degree
        // cone.
        for (int i = 0; i < trackingTargets.Count; i++)
        {
            if (trackingTargets[i] != null)
            {
                direction = trackingTargets[i].transform.position - transform.position;
                float startAngle = Vector3.Angle(transform.parent.forward, direction.normalized);
                if (startAngle < PlayerSight)
                {
                    if (DogTarget == null)
                    {
                        DogTarget = trackingTargets[i].gameObject;
                        DogAttackButton.gameObject.SetActive(true);
                    }
                }

            }

        }
        // Hides the attack button while nothing is chosen.
        if (DogTarget == null)
        {
            DogAttackButton.gameObject.SetActive(false);
        }
    }
    public void DogAttack()
    {
        // While an attack is already running, a press only plays the sound.
        if (DogTarget != null && DogScript.Instance.AttackMode == false)
        {
            // At 8 units or more, the dog is moved straight to the player's back before it sets
            // off.
            if (DogScript.Instance.ReturnDistance() >= 8)
            {
                //Tricky way if distance is bigger than 8 puts dog to player back so its not just standing in silent
                Dog.transform.position = DogScript.Instance.PlayerBack.transform.position;
                Dog.transform.rotation = DogScript.Instance.PlayerBack.transform.rotation;
            }
            //if selected target changint attackmode 
            if (TutorialHandling.Instance != null && TutorialHandling.Instance.DogAttackButton == true)
            {
                TutorialHandling.Instance.DogAttackButton = false;
                TutorialHandling.Instance.SlowMotion = true;
                TutorialHandling.Instance.OnlyOnceTrue();
            }

            SoundEffectsHelper.Instance.GoGoSoundEffect();

            // Target is set before AttackMode, so the next dog Tick runs straight at it.
            Dog.GetComponent<DogScript>().Target = DogTarget;

            Dog.GetComponent<DogScript>().AttackMode = true;
        }
        else
        {
            SoundEffectsHelper.Instance.GoGoSoundEffect();
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Getting to the root of the tracking object, avoiding children
        if (other.GetComponent<CharacterStats>() && other.GetComponent<CharacterStats>().team != 0 &&
            other.GetComponent<CharacterStats>().health > 0 &&
            !trackingTargets.Contains(other.GetComponent<CharacterStats>()))

            trackingTargets.Add(other.GetComponent<CharacterStats>());

    }
    void OnTriggerExit(Collider other)
    {
        // Getting to the root of the tracking object, avoiding children
        if (other.GetComponent<CharacterStats>() && trackingTargets.Contains(other.GetComponent<CharacterStats>()))
        {
            // Leaving the trigger clears the chosen target and hides the button.
            if (other.GetComponent<CharacterStats>().gameObject == DogTarget)
            {
                DogTarget = null;
                DogAttackButton.gameObject.SetActive(false);
            }
            trackingTargets.Remove(other.GetComponent<CharacterStats>());
        }

    }
}

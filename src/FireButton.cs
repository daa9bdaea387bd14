/*
 * On-screen fire button that sets the static Fire flag on press and clears it on release, so other
 * code can poll it. A press also moves the tutorial on: the first shooting step leads to
 * TwoGunAndFire and the second to JumpButton.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FireButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    //Public
    public static bool Fire = false;

    public void OnPointerUp(PointerEventData eventData)
    {
        Fire = false;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (TutorialHandling.Instance != null)
        {
            if (TutorialHandling.Instance.ShootTheTarget || TutorialHandling.Instance.ShootTheTarget2)
            {
                // If both shooting steps are set, only the first is cleared on this press.
                if (TutorialHandling.Instance.ShootTheTarget)
                {
                    TutorialHandling.Instance.ShootTheTarget = false;

                    TutorialHandling.Instance.TwoGunAndFire = true;

                    TutorialHandling.Instance.OnlyOnceTrue();
                }
                else
                {
                    TutorialHandling.Instance.ShootTheTarget2 = false;

                    TutorialHandling.Instance.JumpButton = true;

                    TutorialHandling.Instance.OnlyOnceTrue();
                }

            }
        }

        // Fire is set only while the animator's OnGround bool is true, so a press made in the air
        // leaves it false until a later press on the ground.
        if (AnimationControl.Instance.anim.GetBool("OnGround") == true)
        {
            Fire = true;
        }
    }
}

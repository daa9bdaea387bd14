/*
 * Animator state behaviour for a get-up state. On entry it shows the get-up button, lifts the
 * player's first child to local height 0.115, calls IncreaseMass and speeds up IK; aiming stays
 * forced on throughout. On exit it drops the child back to height 0, sets mass to 1 and disables
 * auto-targeting.
 */
using UnityEngine.UI;
using UnityEngine;

public class OverridingGetUp : StateMachineBehaviour
{

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ButtonController.Instance.GetUpButtonObj.gameObject.SetActive(true);

        Vector3 temp = StateManager.Instance.transform.GetChild(0).transform.localPosition;
        StateManager.Instance.transform.GetChild(0).transform.localPosition = new Vector3(temp.x, 0.115f, temp.z);

        AnimationControl.Instance.IncreaseMass();
        // Saves the current ikSpeed into default_ikSpeed before it is overwritten with 300.
        IK_Handler_Player.Instance.default_ikSpeed = IK_Handler_Player.Instance.ikSpeed;
        IK_Handler_Player.Instance.ikSpeed = 300;
        IK_Handler_Player.Instance.slerpSpeed = 500;
        StateManager.Instance.Aim = true;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Re-set every frame, so anything clearing Aim during this state is overridden.
        StateManager.Instance.Aim = true;
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Vector3 temp = StateManager.Instance.transform.GetChild(0).transform.localPosition;
        // Only y returns to 0; x and z are kept.
        StateManager.Instance.transform.GetChild(0).transform.localPosition = new Vector3(temp.x, 0, temp.z);

        StateManager.Instance.GetComponent<Rigidbody>().mass = 1;
        PlayerAutoTargetSight.Instance.DisableAutoTarget();
    }
}

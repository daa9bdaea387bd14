using UnityEngine;

/// <summary>
/// Moves the player by the input axes relative to the camera rig's facing and faces the player the rig's way.
/// speed is the distance per physics step (walk 0.1, run 0.2). No moving while diving, lying or getting up.
/// </summary>
public class PlayerControl : MonoBehaviour {

    public static PlayerControl Instance;

    public float horizontal;
    public float vertical;
    public float speed = 0.1f;

    void Awake()
    {
        Instance = this;
    }

    bool Standing()
    {
        return !StateManager.Instance.prepareToJump && !StateManager.Instance.layingdown && !StateManager.Instance.GetingUp;
    }

    void Update()
    {
        // Tutorial order: the first joystick move ends MoveTheJoystick and starts DragTheFinger.
        if (TutorialHandling.Instance != null && TutorialHandling.Instance.MoveTheJoystick && (horizontal != 0 || vertical != 0))
        {
            TutorialHandling.Instance.MoveTheJoystick = false;
            TutorialHandling.Instance.DragTheFinger = true;
            TutorialHandling.Instance.OnlyOnceTrue();
        }

        // The rig only yaws, so the player takes its rotation.
        transform.rotation = FreeCameraLook.Instance.transform.rotation;

        bool standing = Standing();
        AnimationControl.Instance.anim.SetFloat("Forward", standing ? vertical : 0);
        AnimationControl.Instance.anim.SetFloat("Sideways", standing ? horizontal : 0);
    }

    void FixedUpdate()
    {
        if (Standing())
            transform.position += (transform.forward * vertical + transform.right * horizontal) * speed;
    }
}

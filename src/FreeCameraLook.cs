using UnityEngine;

/// <summary>
/// Camera rig that follows its target and turns from mouse or Control Freak 2 drag input. While
/// PlayerAutoTargetSight has an auto target, free look stops and the rig yaws toward that target
/// instead.
/// </summary>
public class FreeCameraLook : Pivot
{
    [SerializeField] private bool lockCursor = false;           // Whether the cursor should be hidden and locked.

    private float lookAngle;                    // The rig's y axis rotation.
    private float tiltAngle;                    // The pivot's x axis rotation.
    private const float LookDistance = 100f;    // How far in front of the pivot the character's look target is.
    private float smoothX = 0;
    public Vector3 CamPos;
    public GameObject CamObj;
    public static FreeCameraLook Instance;
    private float smoothY = 0;
    private float smoothXvelocity = 0;
    private float smoothYvelocity = 0;
    public bool OnlyOnce = true;
    private bool turnToAutoTarget = true;

    [SerializeField] private float moveSpeed = 5;              // How fast the rig will move to keep up with target's position.
    [SerializeField] private float turnSpeed = 1.5f;           // How fast the rig will rotate from user input.
    
    [SerializeField] private float turnsmoothing = .1f;         // How much smoothing to apply to the turn input, to reduce mouse-turn jerkiness
    [SerializeField] private float tiltMax = 75f;               // The maximum value of the x axis rotation of the pivot.
    [SerializeField] private float tiltMin = 45f;               // The minimum value of the x axis rotation of the pivot.

    protected override void Awake()
    {
        Instance = this;
        base.Awake();
        // Lock the cursor.
        Cursor.lockState = CursorLockMode.Locked;

        // The camera comes from CamObj, not from the MainCamera tag lookup in the base Awake. The
        // pivot is then taken from its parent below.
        cam = CamObj.transform;

        CamPos.y = 0;

        // Shifts the camera sideways by CamPos.x and then zeroes its local y. For example, a
        // camera at (0.3, 1.2, -4) with CamPos.x of 0.5 ends up at (0.8, 0, -4).
        cam.transform.localPosition = new Vector3(cam.transform.localPosition.x + CamPos.x, cam.transform.localPosition.y, cam.transform.localPosition.z);
        cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, 0, cam.transform.localPosition.z);
        pivot = cam.parent;
    }


    protected override void Update()
    {
        // Free look runs only while there is no auto target. Resetting both flags here means the
        // next auto target will be turned toward again.
        if (PlayerAutoTargetSight.Instance.AutoTargetObj == null)
        {
            base.Update();

            turnToAutoTarget = true;
            OnlyOnce = true;
            base.Update();
            if (Application.isPlaying)
                HandleRotationMovement();
            if (lockCursor && Input.GetMouseButtonUp(0))
                Cursor.lockState = CursorLockMode.Locked;
        }
        else if (turnToAutoTarget == true)
        {
            //Here we turn the rig towards the auto target
            Vector3 toTarget = PlayerAutoTargetSight.Instance.AutoTargetObj.transform.position - transform.position;
            // AngleDir returns only +1 or -1, so lookAngle moves one degree per frame toward the
            // target's side and the Lerp eases the yaw after it. A target on the right adds +1
            // each frame.
            lookAngle += AngleDir(transform.forward, toTarget);
            Vector3 rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0f, lookAngle, 0f), Time.deltaTime * turnSpeed).eulerAngles;
            transform.rotation = Quaternion.Euler(0f, rotation.y, 0f);
            print("ONLY ONCE 2");
            if (OnlyOnce == true)
            {
                OnlyOnce = false;
            }
        }
    }

    /// <summary>
    /// Stops turning toward the auto target until it clears and Update sets turnToAutoTarget again.
    /// </summary>
    public void FalseOnlyOnce()
    {
        turnToAutoTarget = false;
    }
    /// <summary>
    /// Returns +1 when targetDir lies to the right of fwd, with Y up. Mathf.Sign also gives +1 when
    /// the target is dead ahead or behind.
    /// </summary>
    private float AngleDir(Vector3 fwd, Vector3 targetDir)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, Vector3.up);

        return Mathf.Sign(dir);
    }
    /// <summary>
    /// Releases the cursor so it can be used again while the rig is off.
    /// </summary>
    void OnDisable()
    {
        Cursor.lockState = CursorLockMode.None;
    }

    /// <summary>
    /// Each call closes deltaTime * moveSpeed of the remaining gap, which is 8% at 0.016 s and
    /// speed 5. Lerp clamps t at 1, so the edit-mode Follow(999) snaps to the target.
    /// </summary>
    protected override void Follow(float deltaTime)
    {
        transform.position = Vector3.Lerp(transform.position, target.position, deltaTime * moveSpeed);
    }

    private void HandleRotationMovement()
    {

        var x_finger_drag_value = 0f;
        var y_finger_drag_value = 0f;
        // On mobile, drag is scaled by the saved "Aim" sensitivity. PlayerPrefs.GetFloat returns 0
        // for a key that was never set, and then the camera does not turn.
        if (InputHandler.Instance != null && InputHandler.Instance.Mobile)
        {
            if (Time.timeScale != 1)
            {
                //SlowMotion
                x_finger_drag_value = ControlFreak2.CF2Input.GetAxis("Mouse X") * PlayerPrefs.GetFloat("Aim");
                y_finger_drag_value = ControlFreak2.CF2Input.GetAxis("Mouse Y") * PlayerPrefs.GetFloat("Aim");
            }
            else
            {
                x_finger_drag_value = ControlFreak2.CF2Input.GetAxis("Mouse X") * PlayerPrefs.GetFloat("Aim");
                y_finger_drag_value = ControlFreak2.CF2Input.GetAxis("Mouse Y") * PlayerPrefs.GetFloat("Aim");
            }
            // Tutorial order: the first nonzero drag moves DragTheFinger on to
            // MoveTheJoystickAndDragTheFinger. That step needs drag and joystick input in the same
            // frame before ShootTheTarget starts.
            if (TutorialHandling.Instance != null && TutorialHandling.Instance.DragTheFinger)
            {
                if (x_finger_drag_value != 0 || y_finger_drag_value != 0)
                {
                    TutorialHandling.Instance.DragTheFinger = false;
                    TutorialHandling.Instance.MoveTheJoystickAndDragTheFinger = true;
                    TutorialHandling.Instance.OnlyOnceTrue();
                }
            }
            else if (TutorialHandling.Instance != null && TutorialHandling.Instance.MoveTheJoystickAndDragTheFinger)
            {
                if (x_finger_drag_value != 0 || y_finger_drag_value != 0)
                {
                    if (PlayerControl.Instance.horizontal != 0 || PlayerControl.Instance.vertical != 0)
                    {
                        TutorialHandling.Instance.MoveTheJoystickAndDragTheFinger = false;
                        TutorialHandling.Instance.ShootTheTarget = true;
                        TutorialHandling.Instance.OnlyOnceTrue();
                    }
                }
            }
        }
        else
        {
            x_finger_drag_value = Input.GetAxis("Mouse X");
            y_finger_drag_value = Input.GetAxis("Mouse Y");
        }
        // Read the user input
        if (turnsmoothing > 0)
        {
            // turnsmoothing is roughly the time SmoothDamp takes to reach the input. The
            // velocities are kept in fields between frames.
            smoothX = Mathf.SmoothDamp(smoothX, x_finger_drag_value, ref smoothXvelocity, turnsmoothing);
            smoothY = Mathf.SmoothDamp(smoothY, y_finger_drag_value, ref smoothYvelocity, turnsmoothing);
        }
        else
        {
            smoothX = x_finger_drag_value;
            smoothY = y_finger_drag_value;
        }

        // Adjust the look angle by an amount proportional to the turn speed and horizontal input.
        lookAngle += smoothX * turnSpeed;

        // Rotate the rig (the root object) around Y axis only:
        transform.rotation = Quaternion.Euler(0f, lookAngle, 0f);

        // on platforms with a mouse, we adjust the current angle based on Y mouse input and turn speed
        tiltAngle -= smoothY * turnSpeed;
        // and make sure the new value is within the tilt range
        tiltAngle = Mathf.Clamp(tiltAngle, -tiltMin, tiltMax);
        // Tilt input around X is applied to the pivot (the child of this object)
        pivot.localRotation = Quaternion.Euler(tiltAngle, 0f, 0f);
    }

    /// <summary>
    /// Intentionally does nothing.
    /// </summary>
    public void DisableCam()
    {
    }
}

using UnityEngine;

/// <summary>
/// The player's aim IK. targetLookPos is where the camera's centre ray hits (else a point far ahead); HandleShooting
/// shoots from the barrel toward it. The shoulder handlers are the children of the current weapon's IK holder that the
/// shoulders take their pose from; init() takes up the ones set just before it.
/// </summary>
public class IK_Handler_Player : MonoBehaviour {

    public static IK_Handler_Player Instance;

    // True: the aim pose (weight 1); false: the weapon lowered (weight 0).
    public static bool TargetWieghtInverse;
    // Both hands on the weapon: the left shoulder follows its handler too.
    public static bool TwoHandedWeapon;
    // How fast curAimWeight follows targetAimWeight, per second.
    public static float CurAimWeightSpeed = 2;

    public float targetAimWeight;
    public float curAimWeight;
    // Degrees a second the shoulders turn toward their handlers.
    public float ikSpeed = 180;
    public float default_ikSpeed = 180;
    // How fast the aim holder turns toward the look point.
    public float slerpSpeed = 2;

    public GameObject RightShoulderIkHandler;
    public GameObject LeftShoulderIkHandler;
    public Transform RightShoulder;
    public Transform LeftShoulder;

    public Vector3 targetLookPos;
    public float lookDistance = 1000;

    Transform rightHandler;
    Transform leftHandler;
    int lookMask;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The centre ray sees what the shots can hit, minus the player's own layer.
        lookMask = GetComponent<HandleShooting>().layerMask & ~(1 << gameObject.layer);
    }

    public void init()
    {
        rightHandler = RightShoulderIkHandler.transform;
        leftHandler = LeftShoulderIkHandler.transform;
    }

    // After Update, so the camera has turned for this frame before the look point is taken.
    void LateUpdate()
    {
        Transform cam = Camera.main.transform;
        RaycastHit hit;
        if (Physics.Raycast(cam.position, cam.forward, out hit, lookDistance, lookMask))
            targetLookPos = hit.point;
        else
            targetLookPos = cam.position + cam.forward * lookDistance;

        targetAimWeight = TargetWieghtInverse ? 1 : 0;
        curAimWeight = Mathf.MoveTowards(curAimWeight, targetAimWeight, CurAimWeightSpeed * Time.deltaTime);

        if (rightHandler == null)
            return;

        // While aiming, the holder of the handlers turns toward the look point, scaled by the aim weight.
        if (StateManager.Instance.Aim)
        {
            Transform holder = rightHandler.parent;
            Quaternion look = Quaternion.LookRotation(targetLookPos - holder.position);
            holder.rotation = Quaternion.Slerp(holder.rotation, look, Mathf.Clamp01(slerpSpeed * Time.deltaTime) * curAimWeight);
        }

        RightShoulder.rotation = Quaternion.RotateTowards(RightShoulder.rotation, rightHandler.rotation, ikSpeed * Time.deltaTime);
        if (TwoHandedWeapon)
            LeftShoulder.rotation = Quaternion.RotateTowards(LeftShoulder.rotation, leftHandler.rotation, ikSpeed * Time.deltaTime);
    }
}

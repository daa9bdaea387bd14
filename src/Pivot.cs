using UnityEngine;


/// <summary>
/// Runs in the editor too, so the rig snaps to its target and the camera stays on its local z axis
/// while editing.
/// </summary>
[ExecuteInEditMode]
public class Pivot : FollowTarget
{
    // This script is designed to be placed on the root object of a camera rig,
    // comprising 3 gameobjects, each parented to the next:

    // 	Camera Rig
    // 		Pivot
    // 			Camera


    protected Transform cam;                  // The transform of the camera
    protected Transform pivot;                            // the point at which the camera pivots around
    protected Vector3 lastTargetPosition;


    /// <summary>
    /// Needs a MainCamera-tagged object whose parent is the pivot; otherwise this throws.
    /// </summary>
    protected virtual void Awake()
    {
        // find the camera in the object hierarchy
        cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
        pivot = cam.parent;
    }

    protected override void Start()
    {
        base.Start();
    }

    protected virtual void Update()
    {
        // we use in editor update to view the changes in the inspector
        if (!Application.isPlaying)
        {
            if (target != null)
            {
                // Passing 999 as deltaTime pushes a lerp-based Follow to t = 1, so the rig snaps
                // to the target.
                Follow(999);
                lastTargetPosition = target.position;
            }

            if (Mathf.Abs(cam.localPosition.x) > .5f || Mathf.Abs(cam.localPosition.y) > .5f)
            {
                // Scaling by Vector3.forward keeps only local z, so (0.3, 1, -4) becomes (0, 0,
                // -4).
                cam.localPosition = Vector3.Scale(cam.localPosition, Vector3.forward);
            }
            // set the camera local position to it's position but restrict it along the z axis to move along the forward vector of the camera

            cam.localPosition = Vector3.Scale(cam.localPosition, Vector3.forward);
        }
    }


    /// <summary>
    /// Empty in the base class; subclasses supply the movement.
    /// </summary>
    protected override void Follow(float deltaTime)
    {


    }
}

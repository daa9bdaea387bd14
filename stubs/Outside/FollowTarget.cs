// Stand-in for FollowTarget (Unity Sample Assets camera rig base class): follows a target each physics step.
using UnityEngine;

public abstract class FollowTarget : MonoBehaviour
{
    public Transform target;

    protected virtual void Start()
    {
    }

    // FixedUpdate, not Update: Pivot and FreeCameraLook define their own Update.
    protected void FixedUpdate()
    {
        if (target != null)
            Follow(Time.deltaTime);
    }

    protected abstract void Follow(float deltaTime);
}

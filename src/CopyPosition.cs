using UnityEngine;

public class CopyPosition : MonoBehaviour
{
    public Transform target;
    public float lerpRate;
    // Update is called once per frame
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so each step closes fixedDeltaTime
        // * lerpRate of the gap. target must be assigned.
        transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * lerpRate);
    }
}

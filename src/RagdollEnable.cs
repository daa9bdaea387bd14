using UnityEngine;

public class RagdollEnable : MonoBehaviour
{
    // The body goes limp: the animator stops, the rigidbodies fall and the body takes no more hits.
    public void EnableRagdoll()
    {
        GetComponentInChildren<Animator>().enabled = false;
        Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < bodies.Length; i++)
        {
            bodies[i].isKinematic = false;
        }
        GetComponent<Collider>().enabled = false;
    }
}

using UnityEngine;
using UnityEngine.AI;

public class HandleOffMeshLinks : MonoBehaviour
{
    NavMeshAgent agent;
    Animator anim;

	void Start ()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
	}
	
	void Update ()
    {
		// Sets onAir while the agent is crossing a navigation-mesh link, and clears it after.
		if(agent.isOnOffMeshLink)
        {
            anim.SetBool("onAir", true);
        }
        else
        {
            anim.SetBool("onAir", false);
        }
	}
}

using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Chase: the enemy runs to the target's last known position; there, without sight of the target,
/// it goes back to normal.
/// </summary>
public class ChaseBehavior : MonoBehaviour
{
	private EnemyAI enAI;

	private NavMeshAgent agent;

	public void Init()
	{
		enAI = GetComponent<EnemyAI>();
		agent = GetComponent<NavMeshAgent>();
	}

	public void ChaseBehaviour()
	{
		enAI.charStats.run = true;
		// goToPos is cleared by every state change. A chase started by a shot or an ally's alert
		// heads for where the target is at that moment (stored 1 unit up, as sightRaycasts does).
		if (!enAI.goToPos && enAI.target)
		{
			enAI.lastKnownPosition = enAI.target.transform.position + Vector3.up;
		}
		enAI.goToPos = true;
		if (!enAI.commonBehaviors.Reached(enAI.lastKnownPosition))
		{
			agent.SetDestination(enAI.lastKnownPosition - Vector3.up);
		}
		else if (!enAI.target || !enAI.sightRaycasts())
		{
			enAI.ChangeAIBehaviour("AI_State_Normal", 0f);
		}
	}
}

using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Patrol: the enemy walks its patrol points in turn. _initCheck is cleared by every state change,
/// so the current point is set again as the destination.
/// </summary>
public class CommonBehavior : MonoBehaviour
{
	public Transform[] patrolPoints = new Transform[0];

	public bool _initCheck;

	private int currentPoint;

	private NavMeshAgent agent;

	private CharacterStats charStats;

	public void Init()
	{
		agent = GetComponent<NavMeshAgent>();
		charStats = GetComponent<CharacterStats>();
	}

	public void PatrolBehaviour()
	{
		charStats.run = false;
		if (patrolPoints.Length == 0)
		{
			return;
		}
		if (Reached(patrolPoints[currentPoint].position))
		{
			currentPoint = (currentPoint + 1) % patrolPoints.Length;
			_initCheck = false;
		}
		if (!_initCheck)
		{
			agent.SetDestination(patrolPoints[currentPoint].position);
			_initCheck = true;
		}
	}

	/// <summary>
	/// True when the enemy stands at point (heights ignored), within the agent's stopping distance.
	/// </summary>
	public bool Reached(Vector3 point)
	{
		Vector3 offset = point - transform.position;
		offset.y = 0f;
		return offset.magnitude <= agent.stoppingDistance + 0.5f;
	}
}

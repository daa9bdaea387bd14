using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Health, team and state flags of a character (the player, an enemy or the dog). Only enemies are
/// ticked, by their EnemyAI.
/// </summary>
public class CharacterStats : MonoBehaviour
{
	public float health = 100f;

	// The player's side is 0.
	public int team;

	public bool alert;

	public float alertLevel;

	public bool hasCover;

	public bool run;

	public float walkSpeed = 1.5f;

	public float runSpeed = 4f;

	public Vector3 lookPosition;

	public bool DogAttacking;

	public bool MainObjective;

	// True until the first counted kill.
	public bool EnemyNotDied = true;

	public POI_Base enableOnDeath;

	public POI_Base enableOnUnconsious;

	private bool dead;

	private EnemyAI enemyAI;

	private NavMeshAgent agent;

	public void Init()
	{
		enemyAI = GetComponent<EnemyAI>();
		agent = GetComponent<NavMeshAgent>();
	}

	public void Tick()
	{
		if (health <= 0f)
		{
			// Whatever lowered the health, the character dies here once. A dead enemy stays in the
			// dead state even if a state method ran after the kill.
			KillCharacter();
			enemyAI.aiStates = EnemyAI.AIstates.dead;
		}
		else
		{
			agent.speed = run ? runSpeed : walkSpeed;
		}
	}

	public void KillCharacter()
	{
		if (dead)
		{
			return;
		}
		dead = true;
		GetComponent<EnemyAI>().aiStates = EnemyAI.AIstates.dead;
		GetComponent<Animator>().SetBool("Dead", true);
		NavMeshAgent navAgent = GetComponent<NavMeshAgent>();
		if (navAgent.enabled)
		{
			navAgent.isStopped = true;
		}
		if (enableOnDeath)
		{
			enableOnDeath.enabled = true;
		}
		if (Random.Range(0, 2) == 0)
		{
			SoundEffectsHelper.Instance.Die1Effect();
		}
		else
		{
			SoundEffectsHelper.Instance.Die2Effect();
		}
	}

	/// <summary>
	/// A patrolling or alerted enemy goes on alert and walks toward position. Others ignore it.
	/// </summary>
	public void ChangeToAlert(Vector3 position)
	{
		EnemyAI ai = GetComponent<EnemyAI>();
		if (ai && !dead && (ai.aiStates == EnemyAI.AIstates.patrol || ai.aiStates == EnemyAI.AIstates.alert))
		{
			ai.GoOnAlert(position);
			NavMeshAgent navAgent = GetComponent<NavMeshAgent>();
			if (navAgent.enabled)
			{
				navAgent.SetDestination(position);
			}
		}
	}
}

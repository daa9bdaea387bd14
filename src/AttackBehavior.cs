using System.Linq;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// With a target: decide between a free cover slot nearby and the open, run to cover, then face the
/// target and fire at the fire rate while it stays in sight.
/// </summary>
public class AttackBehavior : MonoBehaviour
{
	// Seconds between shots.
	public float fireRate = 0.5f;

	// Health taken per hit; the player's health bar loses damage / 100.
	public float damage = 5f;

	// Cover slots are looked for within this distance.
	public float coverRange = 15f;

	// Not serialized, so it stays null until a slot is taken.
	[System.NonSerialized]
	public CoverBase currentCoverPosition;

	public bool findCoverPositions;

	private EnemyAI enAI;

	private NavMeshAgent agent;

	private CoverPosition[] covers;

	private float shotTimer;

	public void Init()
	{
		enAI = GetComponent<EnemyAI>();
		agent = GetComponent<NavMeshAgent>();
		covers = FindObjectsOfType<CoverPosition>();
	}

	public void HasTargetBehaviour()
	{
		findCoverPositions = true;
		enAI.ChangeAIBehaviour("AI_State_DecideByStats", 0f);
	}

	public void DecideAttackBehaviorByStats()
	{
		// Dropped before EnemyAI frees the old slot, so a slot taken since by another enemy stays taken.
		currentCoverPosition = null;
		if (findCoverPositions && enAI.target)
		{
			currentCoverPosition = FindCover();
		}
		findCoverPositions = false;
		enAI.ChangeAIBehaviour(currentCoverPosition != null ? "AI_State_Cover" : "AI_State_Attack", 0f);
	}

	public void CoverBehavior()
	{
		if (currentCoverPosition.occupied && !enAI.charStats.hasCover)
		{
			// Another enemy got there first.
			findCoverPositions = true;
			enAI.ChangeAIBehaviour("AI_State_DecideByStats", 0f);
			return;
		}
		Vector3 slot = currentCoverPosition.positionObject.position;
		if (!enAI.commonBehaviors.Reached(slot))
		{
			agent.SetDestination(slot);
			return;
		}
		currentCoverPosition.occupied = true;
		enAI.charStats.hasCover = true;
		enAI.ChangeAIBehaviour("AI_State_Attack", 0f);
	}

	public void AttackBehaviour()
	{
		Fight(false);
	}

	public void AttackFromCover()
	{
		Fight(true);
	}

	private void Fight(bool fromCover)
	{
		CharacterStats target = enAI.target;
		if (!target || target.health <= 0f)
		{
			enAI.ChangeAIBehaviour("AI_State_Normal", 0f);
			return;
		}
		if (fromCover)
		{
			enAI.LookAtTargetIK(target.transform.position);
		}
		else
		{
			agent.ResetPath();
			enAI.LookAtTarget(target.transform.position);
		}
		if (!enAI.sightRaycasts())
		{
			enAI.ChangeAIBehaviour("AI_State_Chase", 0f);
			return;
		}
		shotTimer += Time.deltaTime;
		if (shotTimer >= fireRate)
		{
			shotTimer = 0f;
			Shoot(target);
		}
	}

	/// <summary>
	/// The shot is a ray toward the target, so walls block it. It hurts whatever character it hits first.
	/// </summary>
	private void Shoot(CharacterStats target)
	{
		// Played only while enemy sounds are on, as each call restarts their cooldown.
		if (SoundEffectsHelper.Instance.EnemySounds)
		{
			EnemyAI.distance = Vector3.Distance(transform.position, PlayerControl.Instance.transform.position);
			SoundEffectsHelper.Instance.EnemyFireEffect();
		}
		RaycastHit hit;
		Vector3 gun = transform.position + new Vector3(0f, 1.6f, 0f);
		Vector3 aim = target.transform.position + Vector3.up - gun;
		if (Physics.Raycast(gun, aim, out hit, EnemyAI.sightDistance * 1.5f, enAI.excludeLayers))
		{
			PlayerHealth playerHealth = hit.transform.GetComponent<PlayerHealth>();
			if (playerHealth)
			{
				if (playerHealth.HealthBar.fillAmount > 0f)
				{
					float fill = playerHealth.HealthBar.fillAmount - damage / 100f;
					playerHealth.HealthBar.fillAmount = fill > 0.001f ? fill : 0f;
					if (playerHealth.HealthBar.fillAmount <= 0f)
					{
						playerHealth.Died();
					}
				}
			}
			else if (hit.transform.GetComponent<CharacterStats>())
			{
				hit.transform.GetComponent<CharacterStats>().health -= damage;
			}
		}
	}

	/// <summary>
	/// The nearest free slot within coverRange that lies on the far side of its cover from the target,
	/// with the target within sight of it (the reach of sightRaycasts); otherwise none, and the enemy
	/// attacks in the open.
	/// </summary>
	private CoverBase FindCover()
	{
		CoverBase best = null;
		float bestDistance = coverRange;
		Vector3 targetPosition = enAI.target.transform.position;
		for (int i = 0; i < covers.Length; i++)
		{
			float coverToTarget = Vector3.Distance(covers[i].transform.position, targetPosition);
			foreach (CoverBase slot in covers[i].FrontPositions.Concat(covers[i].BackPositions))
			{
				float distance = Vector3.Distance(transform.position, slot.positionObject.position);
				float slotToTarget = Vector3.Distance(slot.positionObject.position, targetPosition);
				if (!slot.occupied && distance < bestDistance && slotToTarget > coverToTarget && slotToTarget <= EnemyAI.sightDistance * 1.5f)
				{
					best = slot;
					bestDistance = distance;
				}
			}
		}
		return best;
	}
}

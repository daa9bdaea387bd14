/*
 * Runs one enemy's behaviour as a state machine. Start caches and initialises the sibling
 * behaviour components and the child sight sphere, and registers the enemy with the EnemiesManager
 * singleton. Each external Tick then either runs the per-state step in LessUpdate or, once the
 * player is out of range after the cutscene, switches off the Animator and NavMeshAgent. The
 * AI_State_* methods change state, usually scheduled by name through ChangeAIBehaviour, and most
 * reset goToPos and the shared _initCheck flag. sightDistance, ActiveRange, distance and
 * AttackingSound are static, so every enemy shares them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AlliesBehavior))]
[RequireComponent(typeof(ChaseBehavior))]
[RequireComponent(typeof(AttackBehavior))]
[RequireComponent(typeof(CommonBehavior))]
public class EnemyAI : MonoBehaviour
{
	/// <summary>
	/// onAlertBehaviours and dead have no case in LessUpdate's switch, so in those states only the
	/// sight sphere, the stats tick and the cover release run.
	/// </summary>
	public enum AIstates
	{
		patrol,
		chase,
		alert,
		onAlertBehaviours,
		hastarget,
		deciding,
		cover,
		attack,
		dead
	}

	public static float sightDistance = 20f;

	public CharacterStats target;

	public bool goToPos;

	public Vector3 lastKnownPosition;

	public Vector3 pointOfInterest;

	public float alertTimer;

	public int alertTimerIncrement;

	public float alertMultiplier;

	public bool onPatrol;

	public bool canChase;

	public static float ActiveRange;

	private bool updateAllies;

	public GameObject WeaponPickup;

	public AIstates aiStates;

	public UnitControl plControl;

	public CharacterStats charStats;

	[HideInInspector]
	public EnemiesManager enManager;

	[HideInInspector]
	public CommonBehavior commonBehaviors;

	[HideInInspector]
	public ChaseBehavior chaseBehavior;

	[HideInInspector]
	public AttackBehavior attackBehavior;

	[HideInInspector]
	public AlliesBehavior alliesBehavior;

	[HideInInspector]
	public EnemySightSphere sightSphere;

	public LayerMask excludeLayers;

	public List<EnemyAI> AlliesNear = new List<EnemyAI>();

	public List<POI_Base> PointsOfInterestList = new List<POI_Base>();

	private bool incover;

	public static float distance;

	public static bool AttackingSound = true;

	/// <summary>
	/// Gates the one-shot enemy sound in the chase and hastarget states. Start sets it to true, and
	/// it is cleared after the first such step.
	/// </summary>
	public bool OnlyOnce = true;

	private Quaternion targetRot;

	private bool rotateToFaceTarget;

	/// <summary>
	/// Eye height the sight ray starts from, 1.6 units above the pivot.
	/// </summary>
	private Vector3 raycastStartOffset = new Vector3(0f, 1.6f, 0f);

	private void Start()
	{
		OnlyOnce = true;
		AttackingSound = true;
		ActiveRange = 60f;
		plControl = GetComponent<UnitControl>();
		charStats = GetComponent<CharacterStats>();
		charStats.alert = false;
		charStats.Init();
		enManager = EnemiesManager.GetInstance();
		enManager.AllEnemies.Add(this);
		commonBehaviors = GetComponent<CommonBehavior>();
		chaseBehavior = GetComponent<ChaseBehavior>();
		attackBehavior = GetComponent<AttackBehavior>();
		alliesBehavior = GetComponent<AlliesBehavior>();
		sightSphere = GetComponentInChildren<EnemySightSphere>();
		commonBehaviors.Init();
		chaseBehavior.Init();
		attackBehavior.Init();
		alliesBehavior.Init();
		sightSphere.Init();
		canChase = true;
		// The static sight distance comes from this enemy's sight-sphere radius, so every enemy
		// uses the radius of whichever one started last.
		sightDistance = GetComponentInChildren<EnemySightSphere>().GetComponent<SphereCollider>().radius;
	}

	private void LessUpdate()
	{
		// Turns back on the components that Tick switches off while the enemy is out of range.
		if (!GetComponent<Animator> ().enabled) {
			GetComponent<Animator> ().enabled = true;
			GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
			GetComponent<bl_MiniMapItem>().enabled = true;
		}
		if (sightSphere != null) {
			sightSphere.Tick ();
		}
		charStats.Tick();
		switch (aiStates)
		{
		case AIstates.patrol:
			alertMultiplier = 1f;
			commonBehaviors.PatrolBehaviour();
			TargetAvailable();
			break;
		case AIstates.alert:
			TargetAvailable();
			break;
		case AIstates.chase:
			if (OnlyOnce && target)
			{
				// The result goes into the static distance, so the most recent enemy to reach this
				// step overwrites it for all.
				distance = Vector3.Distance(transform.position, PlayerControl.Instance.transform.position);
				SoundEffectsHelper.Instance.DifferentEnemySound();
				OnlyOnce = false;
			}
			TargetAvailable();
			chaseBehavior.ChaseBehaviour();
			break;
		case AIstates.hastarget:
			if (OnlyOnce)
			{
				if (target)
				{
					SoundEffectsHelper.Instance.DifferentEnemySound();
					distance = Vector3.Distance(transform.position, PlayerControl.Instance.transform.position);
				}
				OnlyOnce = false;
			}
			attackBehavior.HasTargetBehaviour();
			break;
		case AIstates.cover:
			attackBehavior.CoverBehavior();
			break;
		case AIstates.deciding:
			attackBehavior.DecideAttackBehaviorByStats();
			break;
		case AIstates.attack:
			if (!charStats.hasCover)
			{
				if (AttackingSound && target)
				{
					SoundEffectsHelper.Instance.DifferentEnemySound2();
				}
				attackBehavior.AttackBehaviour();
			}
			else
			{
				if (AttackingSound && target)
				{
					SoundEffectsHelper.Instance.DifferentEnemySound2();
				}
				attackBehavior.AttackFromCover();
			}
			break;
		}
		// Frees the held cover spot whenever the state is neither cover nor attack, so the spot no
		// longer counts as occupied.
		if ((aiStates != AIstates.cover) && (aiStates != AIstates.attack) && (attackBehavior.currentCoverPosition != null))
		{
			attackBehavior.currentCoverPosition.occupied = false;
		}
	}

	public void Tick()
	{
		// The full update runs inside ActiveRange, 60 after Start, and also regardless of range
		// until the cutscene is over. For example, a player 59 units away gets the full update,
		// and one at 61 does not.
		if (Vector3.Distance(transform.position, PlayerControl.Instance.transform.position) < ActiveRange || !TempGameManager.CutsceneOver )
		{
			LessUpdate ();
		} else if (GetComponent<CharacterStats> ().health <= 0) {
			GetComponent<Animator> ().enabled = true;
			GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
			charStats.Tick();
		} else {
			GetComponent<Animator> ().enabled = false;
			GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
		}
	}

	/// <summary>
	/// The string must match the name of a method on this class exactly. Invoke schedules the call
	/// after the delay rather than running it inside this one.
	/// </summary>
	public void ChangeAIBehaviour(string behaviour, float delay)
	{
		Invoke(behaviour, delay);
	}

	public void AI_State_Normal()
	{
		aiStates = AIstates.patrol;
		target = null;
		charStats.alert = false;
		goToPos = false;
		commonBehaviors._initCheck = false;
		charStats.hasCover = false;
	}

	public void AI_State_Chase()
	{
		aiStates = AIstates.chase;
		charStats.hasCover = false;
		goToPos = false;
		commonBehaviors._initCheck = false;
	}

	public void AI_State_Search()
	{
		target = PlayerControl.Instance.GetComponent<CharacterStats>();
		aiStates = AIstates.chase;
		charStats.hasCover = false;
		goToPos = false;
		commonBehaviors._initCheck = false;
	}

	public void AI_State_HasTarget()
	{
		aiStates = AIstates.hastarget;
		charStats.alert = true;
		goToPos = false;
		commonBehaviors._initCheck = false;
		charStats.hasCover = false;
	}

	public void AI_State_Attack()
	{
		// Allies are alerted before the state switches to attack.
		alliesBehavior.AlertAllies();
		aiStates = AIstates.attack;
	}

	public void AI_State_OnAlert_RunListOfBehaviours()
	{
		aiStates = AIstates.onAlertBehaviours;
		charStats.run = true;
		goToPos = false;
		commonBehaviors._initCheck = false;
		charStats.hasCover = false;
	}

	/// <summary>
	/// Unlike the other state setters, this one leaves hasCover as it is and clears
	/// findCoverPositions instead.
	/// </summary>
	public void AI_State_Cover()
	{
		aiStates = AIstates.cover;
		charStats.run = true;
		goToPos = false;
		commonBehaviors._initCheck = false;
		attackBehavior.findCoverPositions = false;
	}

	public void AI_State_DecideByStats()
	{
		aiStates = AIstates.deciding;
		charStats.run = false;
		goToPos = false;
		commonBehaviors._initCheck = false;
		charStats.hasCover = false;
	}

	public void GoOnAlert(Vector3 poi)
	{
		pointOfInterest = poi;
		aiStates = AIstates.alert;
	}

	private void TargetAvailable()
	{
		if (target)
		{
			// The switch is scheduled through Invoke, so even with a zero delay it does not take
			// effect inside this call.
			if(sightRaycasts())
			ChangeAIBehaviour("AI_State_HasTarget", 0f);
		}
	}

	/// <summary>
	/// Turns only around the vertical axis by flattening y, and eases toward the target by 3 ×
	/// deltaTime of the remaining rotation per call. Angles of 0.1° or less are ignored.
	/// </summary>
	public void LookAtTarget(Vector3 positionToLook)
	{
		Vector3 direction = positionToLook - transform.position;
		direction.y = 0f;
		if (direction == Vector3.zero)
		{
			direction = transform.forward;
		}
		float angle = Vector3.Angle(transform.forward, direction);
		if (angle > 0.1f)
		{
			targetRot = Quaternion.LookRotation(direction);
			transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRot, Time.deltaTime * 3f);
		}
	}

	/// <summary>
	/// Above 45° off target, the enemy joins overrideUpdateOrder and keeps turning until it is
	/// within 1°, then leaves it. For example, a 60° error starts the turn, which continues through
	/// 30° even though that is under 45°. An enemy with cover is put back on the list anyway.
	/// </summary>
	public void LookAtTargetIK(Vector3 positionToLook)
	{
		Vector3 direction = positionToLook - transform.position;
		direction.y = 0f;
		if (direction == Vector3.zero)
		{
			direction = transform.forward;
		}
		float angle = Vector3.Angle(transform.forward, direction);
		if (angle > 45f)
		{
			if (!enManager.overrideUpdateOrder.Contains(this))
			{
				enManager.overrideUpdateOrder.Add(this);
			}
			rotateToFaceTarget = true;
		}
		if (rotateToFaceTarget)
		{
			targetRot = Quaternion.LookRotation(direction);
			transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRot, Time.deltaTime * 3f);
			if (angle < 1f)
			{
				if (enManager.overrideUpdateOrder.Contains(this))
				{
					enManager.overrideUpdateOrder.Remove(this);
				}
				rotateToFaceTarget = false;
			}
		}
		if (charStats.hasCover && !enManager.overrideUpdateOrder.Contains(this))
		{
			enManager.overrideUpdateOrder.Add(this);
		}
	}

	/// <summary>
	/// The ray reaches 1.5 times sightDistance, so a radius of 20 gives 30. It counts as seeing the
	/// target only if the first hit is that same CharacterStats on layer 11.
	/// </summary>
	public bool sightRaycasts()
	{
		bool result = false;
		RaycastHit hitInfo;
		
		float sDistance = sightDistance + sightDistance * 0.5f;

		Vector3 lp = lastKnownPosition + new Vector3(0f, -0.5f, 0f);
		// lookPosition is taken from the last known position before the target's position replaces
		// lp. It ends up 0.5 above lastKnownPosition.
		charStats.lookPosition = lp + Vector3.up;
		if (target)
		{
			lp = target.transform.position;
		}
		Vector3 origin = transform.position + raycastStartOffset;
		Vector3 toTarget = lp - origin;
		// Adding Vector3.up to the direction tilts the ray upward toward the target's body instead
		// of its feet.
		if (Physics.Raycast(origin, toTarget + Vector3.up, out hitInfo, sDistance, excludeLayers) && hitInfo.transform.GetComponent<CharacterStats>() && target && hitInfo.transform.GetComponent<CharacterStats>() == target && hitInfo.transform.gameObject.layer == 11)
		{
				result = true;
		}
		
		if (result)
		{
			// A successful sighting records the target's position one unit up, and later sight
			// checks use it to set lookPosition.
			lastKnownPosition = target.transform.position + new Vector3(0f, 1f, 0f);
		}
		return result;
	}
}

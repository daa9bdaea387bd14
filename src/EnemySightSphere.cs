using UnityEngine;

/// <summary>
/// Sits on a child of the enemy with a trigger SphereCollider, whose radius is the sight distance.
/// A living character of another team inside it, in front and seen by EnemyAI.sightRaycasts
/// becomes the target. A dead or unconscious body's POI seen inside it puts the enemy on alert once.
/// </summary>
public class EnemySightSphere : MonoBehaviour
{
	// Half the view cone, in degrees.
	public float sightAngle = 60f;

	private EnemyAI enAI;

	private SphereCollider sphere;

	public void Init()
	{
		enAI = GetComponentInParent<EnemyAI>();
		sphere = GetComponent<SphereCollider>();
	}

	public void Tick()
	{
		if (enAI.charStats.health <= 0f)
		{
			return;
		}
		Collider[] inside = Physics.OverlapSphere(transform.position, sphere.radius);
		for (int i = 0; i < inside.Length; i++)
		{
			CharacterStats other = inside[i].GetComponent<CharacterStats>();
			if (!other || other == enAI.charStats)
			{
				continue;
			}
			Vector3 direction = other.transform.position - enAI.transform.position;
			direction.y = 0f;
			if (Vector3.Angle(enAI.transform.forward, direction) > sightAngle)
			{
				continue;
			}
			if (other.health > 0f && other.team != enAI.charStats.team && !enAI.target)
			{
				// sightRaycasts looks at the current target, so the candidate is tried as the target
				// and dropped again when unseen.
				enAI.target = other;
				if (!enAI.sightRaycasts())
				{
					enAI.target = null;
				}
			}
			Notice(other.enableOnDeath);
			Notice(other.enableOnUnconsious);
		}
	}

	private void Notice(POI_Base poi)
	{
		if (poi && poi.enabled && !enAI.PointsOfInterestList.Contains(poi) && InClearView(poi.transform.position))
		{
			enAI.PointsOfInterestList.Add(poi);
			enAI.charStats.ChangeToAlert(poi.transform.position);
		}
	}

	private bool InClearView(Vector3 point)
	{
		RaycastHit hit;
		Vector3 eye = enAI.transform.position + new Vector3(0f, 1.6f, 0f);
		Vector3 ray = point + new Vector3(0f, 0.5f, 0f) - eye;
		return !Physics.Raycast(eye, ray, out hit, ray.magnitude - 0.5f, enAI.excludeLayers);
	}
}

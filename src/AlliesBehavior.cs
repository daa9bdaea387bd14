using UnityEngine;

/// <summary>
/// Alerts other living enemies: each one not already after that target takes it and chases.
/// </summary>
public class AlliesBehavior : MonoBehaviour
{
	// Enemies this close count as allies near.
	public float alliesRange = 20f;

	private EnemyAI enAI;

	public void Init()
	{
		enAI = GetComponent<EnemyAI>();
	}

	public void AlertAllies()
	{
		enAI.AlliesNear.Clear();
		foreach (EnemyAI enemy in EnemiesManager.GetInstance().AllEnemies)
		{
			if (enemy != enAI && Vector3.Distance(enemy.transform.position, transform.position) < alliesRange)
			{
				enAI.AlliesNear.Add(enemy);
			}
		}
		for (int i = 0; i < enAI.AlliesNear.Count; i++)
		{
			Alert(enAI.AlliesNear[i], enAI.target);
		}
	}

	/// <summary>
	/// Everyone within range goes after this enemy's own target.
	/// </summary>
	public void AlertEveryoneInsideRange(float range)
	{
		AlertEveryoneInsideRangeTowardsPlayer(range, enAI.target);
	}

	public void AlertEveryoneInsideRangeTowardsPlayer(float range, CharacterStats player)
	{
		foreach (EnemyAI enemy in EnemiesManager.GetInstance().AllEnemies)
		{
			if (Vector3.Distance(enemy.transform.position, transform.position) < range)
			{
				Alert(enemy, player);
			}
		}
	}

	private void Alert(EnemyAI enemy, CharacterStats newTarget)
	{
		if (enemy.charStats.health <= 0f || enemy.target == newTarget)
		{
			return;
		}
		enemy.charStats.alert = true;
		enemy.charStats.alertLevel = 100;
		enemy.target = newTarget;
		enemy.AI_State_Chase();
	}
}

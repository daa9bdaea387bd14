using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's one enemy manager. It holds the enemy lists and starts and ticks the dog, which
/// does not start itself. The enemies are ticked by EnemyAI_Optimization, not here.
/// </summary>
public class EnemiesManager : MonoBehaviour
{
	public static EnemiesManager Instance;

	public List<EnemyAI> AllEnemies = new List<EnemyAI>();

	public List<EnemyAI> toTick = new List<EnemyAI>();

	public List<EnemyAI> overrideUpdateOrder = new List<EnemyAI>();

	public DogScript dog;

	public DogSigth dogSight;

	public static EnemiesManager GetInstance()
	{
		return Instance;
	}

	private void Awake()
	{
		Instance = this;
		// Started now, before a cutscene can switch the dog off.
		if (dog)
		{
			dog.AwakeInit();
		}
		if (dogSight)
		{
			dogSight.Init();
		}
	}

	private void Update()
	{
		if (dog && dog.gameObject.activeInHierarchy)
		{
			dog.Tick();
		}
		if (dogSight && dogSight.gameObject.activeInHierarchy)
		{
			dogSight.Tick();
		}
	}
}

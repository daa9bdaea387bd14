using UnityEngine;

/// <summary>
/// An objective: a point to reach (trigger) or a target to shoot or bite. Completing it shows its
/// marker among EnemyCount's AllObjectivesCompletes and runs the level-complete check.
/// </summary>
public class PointCollision : MonoBehaviour
{
    // The point being gone to now and the point after it; set when a point with a Next is enabled.
    public static PointCollision Instance;
    public static GameObject NextObj;

    public GameObject Next;
    public GameObject ObjectiveComplete;
    bool done;

    void OnEnable()
    {
        if (Next)
        {
            Instance = this;
            NextObj = Next;
        }
    }

    void OnDisable()
    {
        if (Instance == this)
        {
            Instance = null;
            NextObj = null;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            BulletHitObjective();
            if (Next)
            {
                Next.SetActive(true);
                PointsCollection.Object = Next;
            }
            gameObject.SetActive(false);
        }
    }

    public void BulletHitObjective()
    {
        if (done)
            return;
        done = true;
        if (ObjectiveComplete)
            ObjectiveComplete.SetActive(true);
        if (EnemyCount.Instance != null)
            EnemyCount.Instance.LevelCompleteOrNot();
        if (EnemyCount1.Instance != null)
            EnemyCount1.Instance.LevelCompleteOrNot();
    }

    // A tanker hit completes the current objective; the caller then shows NextObj.
    public void MainFunctionality(GameObject hitObject)
    {
        BulletHitObjective();
    }
}

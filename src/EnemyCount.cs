/*
 * Counts enemies as this object's children, shows that count, and decides level completion from a
 * set of objective objects. ActiveObjectivePanel reveals the panel for two seconds and runs the
 * completion check. Once every objective object is active in the hierarchy, that check calls the
 * level-complete handler two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyCount : MonoBehaviour
{
    public int Counter = 0;

    public GameObject ObjectiveKillAllEnemies;
    public static EnemyCount Instance;
    public bool KillAllEnemies = false;
    public Text EnemyLeft;
    public GameObject[] AllObjectivesCompletes;

    public GameObject CollisionPoint;

    void Awake()
    {
        Instance = this;

        Counter = 0;
        // Each child counts as one enemy, so five children show 5.
        Counter = this.transform.childCount;
        if (EnemyLeft)
        {
            EnemyLeft.transform.parent.gameObject.SetActive(true);
            EnemyLeft.text = Counter.ToString();
        }
    }


    public void ActiveObjectivePanel()
    {
        ObjectiveKillAllEnemies.transform.GetChild(1).gameObject.SetActive(true);
        ObjectiveKillAllEnemies.transform.parent.parent.gameObject.SetActive(true);
        Invoke("DeactiveObjectivePanel", 2f);
        LevelCompleteOrNot();

    }
    void DeactiveObjectivePanel()
    {
        ObjectiveKillAllEnemies.transform.parent.parent.gameObject.SetActive(false);
    }
    public void LevelCompleteOrNot()
    {
        if (IsObjectivesComplete())
            Invoke("LevelComplete", 2f);
    }
    bool IsObjectivesComplete()
    {
        for (int i = 0; i < AllObjectivesCompletes.Length; i++)
        {
            // The first inactive objective ends the check and reveals the collision point. An
            // empty array counts as complete.
            if (!AllObjectivesCompletes[i].gameObject.activeInHierarchy)
            {
                if (CollisionPoint)
                    CollisionPoint.gameObject.SetActive(true);
                return false;
            }
        }
        return true;
    }
    void LevelComplete()
    {
        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
    }
}

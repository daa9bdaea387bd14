/*
 * Turns the Animator and NavMeshAgent of each direct child on or off, and publishes itself through
 * the static Instance. Awake defers DeactiveFunc with a zero-delay Invoke, so Instance is set only
 * if the object is active in the hierarchy when that call runs. EnableEnemiesFunc also turns on
 * each child's minimap item and makes no Animator check, unlike DisableEnemiesFunc.
 */
using UnityEngine;

public class DisableEnemies : MonoBehaviour
{
    public static DisableEnemies Instance;

    private void Awake()
    {
        Invoke("DeactiveFunc", 0);
    }
    private void DeactiveFunc()
    {
        if (gameObject.activeInHierarchy)
        {
            Instance = this;
        }
    }
    public void DisableEnemiesFunc()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<Animator>())
            {
                transform.GetChild(i).GetComponent<Animator>().enabled = false;
                transform.GetChild(i).GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            }
        }
    }
    public void EnableEnemiesFunc()
    {
        print("Enabling");
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<Animator>().enabled = true;
            transform.GetChild(i).GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            transform.GetChild(i).GetComponent<bl_MiniMapItem>().enabled = true;
        }
    }
}

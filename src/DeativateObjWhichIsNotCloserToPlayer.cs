using UnityEngine;

public class DeativateObjWhichIsNotCloserToPlayer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Runs once. Each child 70 units or more from the player at start is deactivated, so
        // PlayerControl.Instance must already be set.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (Vector3.Distance(PlayerControl.Instance.transform.position, transform.GetChild(i).transform.position)>=70)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

}

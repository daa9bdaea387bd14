/*
 * Drives every EnemyAI found under this object from a single loop. One second after Start, it
 * calls Tick on each non-null enemy, waits 0.03 seconds, and then starts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI_Optimization : MonoBehaviour
{
    public EnemyAI[] Enemies;
    void Start()
    {
        // The list is gathered once here, so enemies added under this object later are never
        // ticked.
        Enemies = GetComponentsInChildren<EnemyAI>();
        Invoke("startCor", 1f);
    }
    void startCor()
    {
        StartCoroutine(update());
    }
    IEnumerator update()
    {
        for (int i = 0; i < Enemies.Length; i++)
        {
            if (Enemies[i] != null) {
                Enemies[i].Tick();
            }
        }
        yield return new WaitForSeconds(0.03f);
        StartCoroutine(update());
    }
}

using UnityEngine;

/// <summary>
/// The unit component EnemyAI keeps in plControl. Nothing of it is called.
/// </summary>
public class UnitControl : MonoBehaviour
{
}

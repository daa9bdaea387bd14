/*
 * Only holds shared fields for unit selection, team, camera movement and input flags; it has no
 * methods.
 */
using UnityEngine;
using UnityEngine.AI;

public class GameManager : MonoBehaviour
{
    public CharacterStats selectedUnit;
    public int playerTeam;

    public GameObject unitControls;

    public bool doubleClick;

    public bool overUIElement;

    public GameObject cameraMover;
    public float cameraSpeed = 0.3f;

    public bool ignorePlayer;
}

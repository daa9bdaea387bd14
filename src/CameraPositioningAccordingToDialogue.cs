using UnityEngine;

/// <summary>
/// Cutscene camera: Positions holds one spot per dialogue line. It starts on the first and
/// NextPosition moves it to the next, staying on the last.
/// </summary>
public class CameraPositioningAccordingToDialogue : MonoBehaviour
{
    public Transform[] Positions;
    int index;

    void Start()
    {
        MoveTo(0);
    }

    public void NextPosition()
    {
        MoveTo(Mathf.Min(index + 1, Positions.Length - 1));
    }

    void MoveTo(int i)
    {
        index = i;
        transform.position = Positions[i].position;
        transform.rotation = Positions[i].rotation;
    }
}

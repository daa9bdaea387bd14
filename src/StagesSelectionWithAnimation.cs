using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage carousel. Counter (0 to 15) is the stage on show; LevelButtonHandler turns it into a
/// level. The next and previous buttons wrap around the 16 stages.
/// </summary>
public class StagesSelectionWithAnimation : MonoBehaviour
{
    public static int Counter = 0;
    public Text StageText;

    void Start()
    {
        ShowStage();
    }

    public void NextStage()
    {
        Counter = (Counter + 1) % 16;
        ShowStage();
    }

    public void PreviousStage()
    {
        Counter = (Counter + 15) % 16;
        ShowStage();
    }

    void ShowStage()
    {
        StageText.text = "Stage " + (Counter + 1);
    }
}

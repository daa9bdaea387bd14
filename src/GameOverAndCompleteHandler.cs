using UnityEngine;

/// <summary>
/// Ends a level as won: marks the selected level completed (unlocking the next stage), plays the
/// victory sound and shows the level complete panel. Only the first call counts.
/// </summary>
public class GameOverAndCompleteHandler : MonoBehaviour
{
    public static GameOverAndCompleteHandler Instance;
    bool completed;

    void Awake()
    {
        Instance = this;
    }

    public void GameCompleteFunc()
    {
        if (completed)
            return;
        completed = true;
        PlayerPrefs.SetInt("Level" + PlayerPrefs.GetInt("LevelSelected") + "Completed", 1);
        SoundEffectsHelper.Instance.VictorySound();
        ButtonScript.Instance.LevelCompletePanel.gameObject.SetActive(true);
    }
}

using UnityEngine;

/// <summary>
/// Holds the MainMenu panels that the menu buttons reach through the static Instance.
/// </summary>
public class CanvasPanelHandler : MonoBehaviour
{
    public static CanvasPanelHandler Instance;

    /// <summary>
    /// Stage panel (carries FadeCanvas), primary weapon sub-panel, weapon panel (carries
    /// FadeCanvas) and the loading object shown once a difficulty is picked.
    /// </summary>
    public GameObject LevelSelection, PrimaryWeapon, WeaponSelection, DifficultyLevelLoading;

    void Awake()
    {
        Instance = this;
    }
}

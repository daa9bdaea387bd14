/*
 * Handles UI button callbacks for menus and gameplay: pausing and resuming, retrying, loading
 * scenes, showing and hiding panels, and writing settings such as difficulty, terrain and language
 * flags into PlayerPrefs. Awake publishes the component as the static Instance and resets
 * Time.timeScale to 1. Most gameplay handlers also set timeScale explicitly, because the value
 * survives scene loads and a paused game would otherwise carry frozen time into the next scene.
 * Closing an animated panel plays a close clip and then calls DeactiveChildMainMenuPanels by
 * Invoke once the clip's length has passed. That call hides the store, rate-us and quit panels
 * together. Pause and Resume mirror each other through the mini-map and pause-panel toggles.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class ButtonScript : MonoBehaviour
{

    /// <summary>
    /// Active_PausePanel shows every non-null entry and Deactive_PausePanel hides it, so the array
    /// may contain empty slots.
    /// </summary>
    public GameObject[] PausePanel;
    public GameObject LevelCompletePanel;
    public GameObject GameOverPanel;
    public GameObject LoadingPanel;
    public GameObject LoadingPanel2;
    public GameObject RateUsPanel;
    public GameObject WatchAddButton;

    public GameObject StorePanel;

    public GameObject QuitPanel;

    public GameObject SettingPanel;

    public GameObject HelmetAndArmorPanel;


    /// <summary>
    /// SettingButton clears this flag and PauseForSetting reads it; time is frozen only while it is
    /// false.
    /// </summary>
    bool ControlButtonIsPressed;

    public GameObject[] MiniMapObj;


    /// <summary>
    /// Holds the last ButtonScript whose Awake ran, so a second copy in a scene replaces the first
    /// as the one other scripts reach.
    /// </summary>
    public static ButtonScript Instance;

    void Awake()
    {
        Instance = this;
        // Time.timeScale persists across scene loads, so this undoes a pause left over from a
        // scene that was exited while frozen.
        Time.timeScale = 1;
    }


    void Start()
    {

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        if (PlayerPrefs.GetInt("RemoveADDS") != 1)
        {
        }

        Time.timeScale = 1;


    }

    void Update()
    {
        // Escape, which is also the Android back button, always loads the Loading scene wherever
        // this component is active, without touching timeScale.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("Loading");
        }
    }

    public void MainMenuBackButton()
    {
        // Resets LanguageIsSet to 0 before opening the same Loading scene that Escape opens.
        PlayerPrefs.SetInt("LanguageIsSet", 0);
        Application.LoadLevel("Loading");
    }



    public void WatchAdd()
    {
    }

    public void RwardedVideoButton()
    {
    }
    public void NoAds()
    {

        // Purchase is offered only while RemoveADDS is not 1; once it is stored as 1, this button
        // does nothing.
        if (PlayerPrefs.GetInt("RemoveADDS") != 1)
        {

            print("BUY ADS");
            Purchaser.Instance.BuyNoAds();
        }

    }

    public void HelmetAndArmorButton()
    {
        HelmetAndArmorPanel.gameObject.SetActive(true);
    }


    public void LaraCroft2Add()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.jurassic.zoo.world.has.fallen.telrenex");
    }

    public void No_RateUs()
    {
        // A panel with an Animation plays its close clip and is hidden after a delay; one without
        // an Animation is hidden at once. The delay is read from StorePanel's clip, so StorePanel
        // needs a ChildMainPanelOf clip even here.
        if (RateUsPanel.GetComponent<Animation>())
        {
            RateUsPanel.GetComponent<Animation>().Play("ChildMainPanelOf");
            Invoke("DeactiveChildMainMenuPanels", StorePanel.GetComponent<Animation>().GetClip("ChildMainPanelOf").length);
        }
        else
            RateUsPanel.gameObject.SetActive(false);

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
    }

    public void PlayButton()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
    }

    public void Quit()
    {
        // Clears the Starta and StartApp flags before asking for confirmation, so they stay
        // cleared even if the player answers No.
        PlayerPrefs.SetInt("Starta", 0);
        PlayerPrefs.SetInt("StartApp", 0);
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        QuitPanel.gameObject.SetActive(true);
    }

    public void Quit_Yes()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        Application.Quit();
    }

    public void Quit_No()
    {
        // Needs an Animation on QuitPanel and a ChildMainPanelOf clip on StorePanel; the scheduled
        // call then hides the quit, store and rate-us panels together.
        QuitPanel.GetComponent<Animation>().Play("ChildMainPanelOf");
        Invoke("DeactiveChildMainMenuPanels", StorePanel.GetComponent<Animation>().GetClip("ChildMainPanelOf").length);
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
    }

    public void RateUsMenu()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        RateUsPanel.gameObject.SetActive(true);
    }

    public void MainMenu()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        // A pause menu calls this while timeScale is 0, so time is restored before the async load
        // of build index 0.
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("RemoveADDS") != 1)
        {

        }


        // Static fields keep their values across scene loads, so this flag is cleared before the
        // menu scene starts.
        BackButtonAccordingToScene.EnableSelectLevel = false;
        Application.LoadLevelAsync(0);
    }

    public void Retry()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();

        if (PlayerPrefs.GetInt("RemoveADDS") != 1)
        {

        }

        // Shows whichever loading panel is assigned, preferring LoadingPanel; if neither is
        // assigned, nothing is shown.
        if (LoadingPanel)
        {
            LoadingPanel.gameObject.SetActive(true);
        }
        else if (LoadingPanel2)
        {
            LoadingPanel2.gameObject.SetActive(true);
        }

        // Both singletons are used without checks, so ButtonController.Instance and
        // PlayerControl.Instance must exist when Retry is pressed.
        Destroy(ButtonController.Instance.Dog);

        Destroy(PlayerControl.Instance.transform.gameObject);

        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void LevelSelection()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();

        Application.LoadLevelAsync("LevelSelection");

    }

    public void No()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
    }

    public void Resume()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        // Resume undoes Pause: full volume, mini-map shown, time restored, pause panels hidden.
        AudioListener.volume = 1f;

        if (PlayerPrefs.GetInt("RemoveADDS") != 1)
        {

        }
        Active_MiniMap();


        Time.timeScale = 1;
        Deactive_PausePanel();
    }

    public void Pause()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        // AudioListener.volume is global, so all audio stays silent until Resume sets it back to
        // 1.
        AudioListener.volume = 0f;
       
        Deative_MiniMap();
        Active_PausePanel();
        // With timeScale at 0, Invoke delays and scaled-time logic stop until Resume restores 1.
        Time.timeScale = 0;



    }

    public void SettingButton()
    {
        // Schedules two delayed steps: DisableRCCControlButton after 1 second and PauseForSetting
        // after 2 seconds. The second step freezes time unless ControlButtonIsPressed becomes true
        // in between.
        ControlButtonIsPressed = false;
        Invoke("DisableRCCControlButton", 1f);
        Invoke("PauseForSetting", 2f);
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        CanvasHandler.Setting_bool = true;
    }

    public void RateUsButton()
    {
        // Records UserRateIt as 1 before opening the store page and hiding the prompt.
        PlayerPrefs.SetInt("UserRateIt", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.secretagent.alisha.tps.telrenex");
        RateUsPanel.gameObject.SetActive(false);
    }

    public void VisitStorePanel()
    {
        // Plays the open clip and activates the panel; No_VisitStore later hides it after the
        // close clip.
        StorePanel.GetComponent<Animation>().Play("ChildMainPanelOn");
        StorePanel.gameObject.SetActive(true);
    }

    public void No_VisitStore()
    {
        StorePanel.GetComponent<Animation>().Play("ChildMainPanelOf");
        Invoke("DeactiveChildMainMenuPanels", StorePanel.GetComponent<Animation>().GetClip("ChildMainPanelOf").length);

    }

    public void Yes_VisitStore()
    {
        StorePanel.gameObject.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=TelreNex");
    }


    public void SnowButton()
    {
        // Snow and Hill are kept exclusive: each button sets its own key to 1 and the other key to
        // 0.
        PlayerPrefs.SetInt("Snow", 1);
        PlayerPrefs.SetInt("Hill", 0);



    }

    public void HillButton()
    {
        PlayerPrefs.SetInt("Snow", 0);
        PlayerPrefs.SetInt("Hill", 1);


    }

    public void ModeBackButton()
    {

    }

    void PauseForSetting()
    {
        // Runs two seconds after SettingButton through Invoke.
        if (!ControlButtonIsPressed)
            Time.timeScale = 0;
    }

    public void GameOverFunc()
    {
        // Invoke counts scaled time, so the 2-second delay never ends while timeScale is 0.
        Invoke("GameOver", 2f);
    }

    public void DeactiveChildMainMenuPanels()
    {
        // Hides all three child panels whichever one was closing, so a single scheduled call
        // serves Quit_No, No_VisitStore and No_RateUs.
        StorePanel.gameObject.SetActive(false);
        RateUsPanel.gameObject.SetActive(false);
        QuitPanel.gameObject.SetActive(false);
    }

    void GameOver()
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

        }

        GameOverPanel.gameObject.SetActive(true);
        // Keeps time running while the game-over panel is shown.
        Time.timeScale = 1;
    }

    public void NextButton()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();

        if (PlayerPrefs.GetInt("RemoveADDS") != 1)
        {

        }

    // Stores 4 in PanelNumber for the MainMenu scene before loading it.
    PlayerPrefs.SetInt("PanelNumber", 4);
        Application.LoadLevel("MainMenu");
    }


    public void Active_MiniMap()
    {
        // Skips null entries; Unity objects that have been destroyed also compare equal to null,
        // so they are skipped too.
        for (int i = 0; i < MiniMapObj.Length; i++)
        {
            if (MiniMapObj[i] != null)
            {
                MiniMapObj[i].gameObject.SetActive(true);
            }
        }
    }
    public void Deative_MiniMap()
    {
        for (int i = 0; i < MiniMapObj.Length; i++)
        {
            if (MiniMapObj[i] != null)
            {
                MiniMapObj[i].gameObject.SetActive(false);
            }

        }
    }

    public void Active_PausePanel()
    {
        for (int i = 0; i < PausePanel.Length; i++)
        {
            if (PausePanel[i] != null)
            {
                PausePanel[i].gameObject.SetActive(true);
            }
        }
    }
    public void Deactive_PausePanel()
    {
        for (int i = 0; i < PausePanel.Length; i++)
        {
            if (PausePanel[i] != null)
            {
                PausePanel[i].gameObject.SetActive(false);
            }

        }
    }

    public void Easy()
    {
        // Easy, Medium and Hard differ only in the DifficultyLevel they store (0, 1 or 2). Each
        // one sets FirstTime, shows the loading overlay and loads the scene name that
        // LevelButtonHandler saved in LevelName.
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("DifficultyLevel", 0);
        CanvasPanelHandler.Instance.DifficultyLevelLoading.gameObject.SetActive(true);
        Application.LoadLevel(PlayerPrefs.GetString("LevelName"));
    }

    public void Medium()
    {
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("DifficultyLevel", 1);
        CanvasPanelHandler.Instance.DifficultyLevelLoading.gameObject.SetActive(true);
        Application.LoadLevel(PlayerPrefs.GetString("LevelName"));
    }

    public void Hard()
    {
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("DifficultyLevel", 2);
        CanvasPanelHandler.Instance.DifficultyLevelLoading.gameObject.SetActive(true);
        Application.LoadLevel(PlayerPrefs.GetString("LevelName"));
    }

    public void Easy_Setting()
    {

        // The _Setting variants store the same 0, 1 or 2 difficulty without loading a scene.
        PlayerPrefs.SetInt("DifficultyLevel", 0);
    }

    public void Medium_Setting()
    {
        PlayerPrefs.SetInt("DifficultyLevel", 1);
    }

    public void Hard_Setting()
    {
        PlayerPrefs.SetInt("DifficultyLevel", 2);
    }

    public void SettingButton_MainMenu()
    {
        SettingPanel.gameObject.SetActive(true);
    }

    public void SettingButton_MainMenu_Select()
    {
        SettingPanel.gameObject.SetActive(false);
    }
}

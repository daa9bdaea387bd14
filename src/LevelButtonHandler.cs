/*
 * Maps the stage chosen in StagesSelectionWithAnimation.Counter to a level number and a scene
 * name, and saves both in PlayerPrefs for a later load. Start marks levels 1 to 16 as completed
 * each time it runs, so every completion check in CityLevel_1 passes. Each selection also starts
 * the level-selection canvas fade through ShowInterstitial_Ad. LevelSelected keeps rising with the
 * stage while LevelName cycles through scenes 1 to 4, so several levels share one scene.
 */
using UnityEngine;

public class LevelButtonHandler : MonoBehaviour
{
    public GameObject[] Buttons;
    public GameObject[] LoadingPanels;
    public GameObject Level_Panel;
    /// <summary>
    /// Holds the last LevelButtonHandler whose Awake ran.
    /// </summary>
    public static LevelButtonHandler Instance;



    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Runs on every Start and overwrites saved progress, so all sixteen levels count as
        // completed and every stage can be picked.
        PlayerPrefs.SetInt("Level1Completed", 1);
        PlayerPrefs.SetInt("Level2Completed", 1);
        PlayerPrefs.SetInt("Level3Completed", 1);
        PlayerPrefs.SetInt("Level4Completed", 1);
        PlayerPrefs.SetInt("Level5Completed", 1);
        PlayerPrefs.SetInt("Level6Completed", 1);
        PlayerPrefs.SetInt("Level7Completed", 1);
        PlayerPrefs.SetInt("Level8Completed", 1);
        PlayerPrefs.SetInt("Level9Completed", 1);
        PlayerPrefs.SetInt("Level10Completed", 1);
        PlayerPrefs.SetInt("Level11Completed", 1);
        PlayerPrefs.SetInt("Level12Completed", 1);
        PlayerPrefs.SetInt("Level13Completed", 1);
        PlayerPrefs.SetInt("Level14Completed", 1);
        PlayerPrefs.SetInt("Level15Completed", 1);
        PlayerPrefs.SetInt("Level16Completed", 1);

    }

    /// <summary>
    /// Counter N selects level N+1, and stage N is open only when LevelNCompleted is 1. For
    /// example, Counter 4 needs Level4Completed and then stores LevelSelected 5 with LevelName "1".
    /// Counter values outside 0 to 15 match no branch and change nothing.
    /// </summary>
    public void CityLevel_1()
    {

        SoundEffectsHelper.Instance.ButtonClickSoundEffect();

        if (StagesSelectionWithAnimation.Counter == 1)
        {

            if (PlayerPrefs.GetInt("Level1Completed") == 1)
            {
                ShowInterstitial_Ad();

                // LevelSelected holds the level number and LevelName holds the scene to load;
                // ButtonScript's Easy, Medium and Hard load by LevelName.
                PlayerPrefs.SetInt("LevelSelected", 2);
                PlayerPrefs.SetString("LevelName", "2");


            }


        }
        else if (StagesSelectionWithAnimation.Counter == 2)
        {


            if (PlayerPrefs.GetInt("Level2Completed") == 1)
            {
                ShowInterstitial_Ad();

                PlayerPrefs.SetInt("LevelSelected", 3);
                PlayerPrefs.SetString("LevelName", "3");


            }


        }
        else if (StagesSelectionWithAnimation.Counter == 3)
        {


            if (PlayerPrefs.GetInt("Level3Completed") == 1)
            {
                ShowInterstitial_Ad();

                PlayerPrefs.SetInt("LevelSelected", 4);
                PlayerPrefs.SetString("LevelName", "4");


            }




        }
        else if (StagesSelectionWithAnimation.Counter == 4)
        {


            if (PlayerPrefs.GetInt("Level4Completed") == 1)
            {
                ShowInterstitial_Ad();
                PlayerPrefs.SetInt("LevelSelected", 5);
                // Level 5 goes back to scene "1", starting the next run through the four scenes.
                PlayerPrefs.SetString("LevelName", "1");


            }


        }
        else if (StagesSelectionWithAnimation.Counter == 5)
        {
            if (PlayerPrefs.GetInt("Level5Completed") == 1)
            {
                ShowInterstitial_Ad();

                PlayerPrefs.SetInt("LevelSelected", 6);
                PlayerPrefs.SetString("LevelName", "2");


            }




        }
        else if (StagesSelectionWithAnimation.Counter == 6)
        {


            if (PlayerPrefs.GetInt("Level6Completed") == 1)
            {
                ShowInterstitial_Ad();
                PlayerPrefs.SetInt("LevelSelected", 7);
                PlayerPrefs.SetString("LevelName", "3");


            }

        }
        else if (StagesSelectionWithAnimation.Counter == 7)
        {


            if (PlayerPrefs.GetInt("Level7Completed") == 1)
            {
                ShowInterstitial_Ad();

                PlayerPrefs.SetInt("LevelSelected", 8);
                PlayerPrefs.SetString("LevelName", "4");


            }


        }
        else if (StagesSelectionWithAnimation.Counter == 8)
        {


            if (PlayerPrefs.GetInt("Level8Completed") == 1)
            {
                ShowInterstitial_Ad();
                PlayerPrefs.SetInt("LevelSelected", 9);
                PlayerPrefs.SetString("LevelName", "1");


            }



        }
        else if (StagesSelectionWithAnimation.Counter == 9)
        {


            if (PlayerPrefs.GetInt("Level9Completed") == 1)
            {
                ShowInterstitial_Ad();

                PlayerPrefs.SetInt("LevelSelected", 10);
                PlayerPrefs.SetString("LevelName", "2");


            }




        }
        else if (StagesSelectionWithAnimation.Counter == 10)
        {


            if (PlayerPrefs.GetInt("Level10Completed") == 1)
            {
                ShowInterstitial_Ad();
                PlayerPrefs.SetInt("LevelSelected", 11);
                PlayerPrefs.SetString("LevelName", "3");


            }

        }
        else if (StagesSelectionWithAnimation.Counter == 11)
        {


            if (PlayerPrefs.GetInt("Level11Completed") == 1)
            {
                ShowInterstitial_Ad();

                PlayerPrefs.SetInt("LevelSelected", 12);
                PlayerPrefs.SetString("LevelName", "4");


            }


        }
        else if (StagesSelectionWithAnimation.Counter == 12)
        {

            if (PlayerPrefs.GetInt("Level12Completed") == 1)
            {
                ShowInterstitial_Ad();
                PlayerPrefs.SetInt("LevelSelected", 13);
                PlayerPrefs.SetString("LevelName", "1");


            }


        }
        else if (StagesSelectionWithAnimation.Counter == 13)
        {


            if (PlayerPrefs.GetInt("Level13Completed") == 1)
            {
                ShowInterstitial_Ad();

                PlayerPrefs.SetInt("LevelSelected", 14);
                PlayerPrefs.SetString("LevelName", "2");


            }



        }
        else if (StagesSelectionWithAnimation.Counter == 14)
        {


            if (PlayerPrefs.GetInt("Level14Completed") == 1)
            {
                ShowInterstitial_Ad();

                PlayerPrefs.SetInt("LevelSelected", 15);
                PlayerPrefs.SetString("LevelName", "3");


            }




        }
        else if (StagesSelectionWithAnimation.Counter == 15)
        {


            if (PlayerPrefs.GetInt("Level15Completed") == 1)
            {
                ShowInterstitial_Ad();
                PlayerPrefs.SetInt("LevelSelected", 16);
                // Level 16 uses scene "1", the same scene as levels 1, 5, 9 and 13.
                PlayerPrefs.SetString("LevelName", "1");


            }

        }
        else if (StagesSelectionWithAnimation.Counter == 0)
        {
            // Stage 0 has no completion check, so the first level can always be selected.
            ShowInterstitial_Ad();
            PlayerPrefs.SetInt("LevelSelected", 1);
            PlayerPrefs.SetString("LevelName", "1");
        }


    }

    public void DisableLoadingObj()
    {
        // Hides every assigned loading panel and skips null entries.
        for (int i = 0; i < LoadingPanels.Length; i++)
        {
            if (LoadingPanels[i] != null)
            {
                LoadingPanels[i].gameObject.SetActive(false);
            }

        }
    }

    void ShowInterstitial_Ad()
    {
        // The fade starts first, whatever the RemoveAds value is.
        CanvasPanelHandler.Instance.LevelSelection.GetComponent<FadeCanvas>().StartFadeIn = true;
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        { }

    }

    void ShowAd()
    {
        // Shows the current interstitial and then requests the next one, so an ad can be ready for
        // the following call.
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd();
    }


}

// Stand-in for AdmobAd (AdMob plugin wrapper): records what was asked, never shows an ad.
using UnityEngine;

public class AdmobAd
{
    static AdmobAd instance;

    public static AdmobAd Instance()
    {
        if (instance == null)
            instance = new AdmobAd();
        return instance;
    }

    public void ShowInterstitialAd()
    {
        Engine.Record("ad", "AdMob ShowInterstitialAd");
    }

    public void LoadInterstitialAd(bool x = false)
    {
        Engine.Record("ad", "AdMob LoadInterstitialAd " + x);
    }

    public void DisableAd()
    {
        Engine.Record("ad", "AdMob DisableAd");
    }
}

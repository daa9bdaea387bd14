// Stand-in for StartApp (StartApp ad SDK): records the ad request, never shows an ad.
namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd()
        {
            UnityEngine.Engine.Record("ad", "StartApp loadAd");
        }
    }
}

// Stand-in for UnityEngine.Advertisements (Unity Ads package): records what was asked, never ready, never shows an ad.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// Initialize only records the id here, whereas Unity Ads starts initializing its SDK for
        /// that game id.
        /// </summary>
        public static void Initialize(string gameId)
        {
            Engine.Record("ad", "Unity Ads Initialize " + gameId);
        }

        [Obsolete("Unity Ads SDK 4.x removed IsReady")]
        public static bool IsReady()
        {
            Engine.Record("ad", "Unity Ads IsReady");
            return false;
        }

        [Obsolete("Unity Ads SDK 4.x removed IsReady")]
        public static bool IsReady(string placementId)
        {
            Engine.Record("ad", "Unity Ads IsReady " + placementId);
            return false;
        }

        public static void Show()
        {
            Engine.Record("ad", "Unity Ads Show");
        }

        public static void Show(string placementId)
        {
            Engine.Record("ad", "Unity Ads Show " + placementId);
        }
    }
}

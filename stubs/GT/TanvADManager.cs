// Stand-in for the Tanv ad network (GT.TanvADManager), used only by the iOS ad adapter, which nothing reaches
// here: it logs, reports no ad ready, and shows nothing.
using System;

namespace GT
{
    public static class TanvADManager
    {
        public static void Init()
        {
            UnityEngine.Debug.Log("[TanvAD] Init");
        }

        public static bool IsInterAdOk()
        {
            UnityEngine.Debug.Log("[TanvAD] IsInterAdOk -> false");
            return false;
        }

        public static bool IsRewardAdOk()
        {
            UnityEngine.Debug.Log("[TanvAD] IsRewardAdOk -> false");
            return false;
        }

        public static void ShowInterAd()
        {
            UnityEngine.Debug.Log("[TanvAD] ShowInterAd: no ad ready");
        }

        /// <summary>No ad is ready, so none is shown and onRewarded is not called.</summary>
        public static void ShowRewardAd(Action<bool> onRewarded)
        {
            UnityEngine.Debug.Log("[TanvAD] ShowRewardAd: no ad ready");
        }
    }
}

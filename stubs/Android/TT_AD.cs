// Stand-in for the Java class com.norvario.toutiaoad.TT_AD (the Toutiao/Pangle ads plugin): every ad is ready; a shown
// rewarded ad reports itself watched and closed, a shown interstitial reports itself closed, through UnitySendMessage.
using UnityEngine;

namespace AndroidStandIns
{
    public static class TT_AD
    {
        const string Receiver = "TTAdsMgr";

        public static string AppId, SplashId, BannerId, CubeId, InterstitialId, FullScreenVideoId, RewardId, FeedId, AppName;

        public static void init(string appId, string splashId, string bannerId, string cubeId, string interstitialId,
            string fullScreenVideoId, string rewardId, string feedId, string appName)
        {
            AppId = appId; SplashId = splashId; BannerId = bannerId; CubeId = cubeId; InterstitialId = interstitialId;
            FullScreenVideoId = fullScreenVideoId; RewardId = rewardId; FeedId = feedId; AppName = appName;
            Debug.Log("[TT_AD] init " + appId + " (" + appName + ")");
        }

        public static bool IsBannerLoadReady() { return true; }
        public static bool IsCubeAdLoadReady() { return true; }
        public static bool IsInterstitialLoadReady() { return true; }
        public static bool IsRewardAdReady() { return true; }
        public static bool IsFullScreenVideoAdReady() { return true; }
        public static bool isExpressFeedReady() { return true; }

        public static void showBannerAd() { Debug.Log("[TT_AD] showBannerAd"); }
        public static void hideBannerAd() { Debug.Log("[TT_AD] hideBannerAd"); }
        public static void showCubeAd() { Debug.Log("[TT_AD] showCubeAd"); }
        public static void hideCubeAd() { Debug.Log("[TT_AD] hideCubeAd"); }
        public static void showFullScreenVideoAd() { Debug.Log("[TT_AD] showFullScreenVideoAd"); }
        public static void showExpressFeedAd() { Debug.Log("[TT_AD] showExpressFeedAd"); }
        public static void hideExpressFeedAd() { Debug.Log("[TT_AD] hideExpressFeedAd"); }

        public static void showInterteristalAd()
        {
            Debug.Log("[TT_AD] showInterteristalAd");
            Engine.UnitySendMessage(Receiver, "InterstitialClose", "");
        }

        public static void showRewardAd()
        {
            Debug.Log("[TT_AD] showRewardAd (watched)");
            Engine.UnitySendMessage(Receiver, "RewardCallBack", "1");
            Engine.UnitySendMessage(Receiver, "RewardClose", "");
        }
    }
}

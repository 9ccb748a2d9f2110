using System;

/// <summary>
/// Wrapper of an ad network whose SDK is not in this build (OPPO; M4399AdsMgr through it): like
/// VIVOAdsMgr, every readiness check returns false and nothing is shown.
/// </summary>
public class OPPOAdsMgr
{
    public static void Create()
    {
    }

    public static bool IsBannerLoadReady() { return false; }
    public static bool IsCubeAdLoadReady() { return false; }
    public static bool IsInterstitialLoadReady() { return false; }
    public static bool IsRewardAdLoadReady() { return false; }

    //横幅广告
    public static void ShowBannerAd() { }
    //隐藏横幅
    public static void HideBannerAd() { }
    public static void ShowCubeAd() { }
    public static void HideCubeAd() { }
    public static void ShowIntertertalAd() { }
    /// <summary>
    /// Never called back: the ad is never ready.
    /// </summary>
    public static void ShowRewardAd(Action<bool> onAdRewarded) { }
    public static void OnExit()
    {
    }
}

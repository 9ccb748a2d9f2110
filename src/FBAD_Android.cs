/*
 * Implements IAdInterface by forwarding each call to static methods of a Java class, whose handle
 * the static constructor creates on Android only. Init trims the banner, cube, interstitial and
 * reward IDs from an FBAdConfig, passes them to the Java init and returns the same object for
 * chaining. Off Android, the IAdInterface queries return false, and the show and hide calls return
 * without doing anything. The wait-time pair and ShowRewardAd2 are thin wrappers over the
 * interstitial and reward calls.
 */
using System;
using UnityEngine;
using EVVANOR;

public class FBAD_Android : IAdInterface
{
    /// <summary>
    /// Stays null on other platforms, which is why every method here that uses it checks the
    /// platform first.
    /// </summary>
    private static AndroidJavaClass androidCall;
    static FBAD_Android()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        AndroidJavaObject activity = AndroidJavaClassMgr.Instance.GetCurrentActivity();

        androidCall = new AndroidJavaClass("com.norvario.fbad.FB_AD");
    }

    /// <summary>
    /// Trim removes surrounding whitespace from each ID, so an inspector value such as " abc "
    /// reaches Java as "abc".
    /// </summary>
    public FBAD_Android Init(FBAdConfig config)
    {
        string BannerCodeID = config.BannerCodeID.Trim();
        string CubeCodeID = config.CubeCodeID.Trim();
        string InterteristalCodeID = config.InterteristalCodeID.Trim();
        string RewardVideoCodeID = config.RewardVideoCodeID.Trim();
        initArg(BannerCodeID, CubeCodeID, InterteristalCodeID, RewardVideoCodeID);
        return this;
    }

    static void initArg(string BannerCodeID, string CubeCodeID, string InterteristalCodeID, string RewardVideoCodeID)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        // The Java side receives the IDs positionally, in the order banner, cube, interstitial,
        // reward.
        androidCall.CallStatic("init", BannerCodeID, CubeCodeID, InterteristalCodeID, RewardVideoCodeID);
    }

    public void RetryInitSdk()
    {
        Debug.LogWarning("-----重新加载sdk 暂时不可用-----");
    }

    public bool IsBannerReady()
    {
        bool result = false;
        if (Application.platform != RuntimePlatform.Android)
            return result;

        // Names passed to CallStatic must match the Java method names exactly, including case:
        // here it is IsBannerLoadReady, while the express-feed query below uses
        // isExpressFeedReady.
        result = androidCall.CallStatic<bool>("IsBannerLoadReady");
        return result;
    }

    public void ShowBannerAd()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        androidCall.CallStatic("showBannerAd");
    }

    public void HideBannerAd()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        androidCall.CallStatic("hideBannerAd");
    }

    public bool IsCubeReady()
    {
        bool result = false;
        if (Application.platform != RuntimePlatform.Android)
            return result;

        result = androidCall.CallStatic<bool>("IsCubeAdLoadReady");
        return result;
    }

    public void ShowClueAd()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        // ShowClueAd and HideClueAd drive the Java cube ad methods.
        androidCall.CallStatic("showCubeAd");
    }

    public void HideClueAd()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        androidCall.CallStatic("hideCubeAd");
    }

    public bool IsInterAdOk()
    {
        bool result = false;
        if (Application.platform != RuntimePlatform.Android)
            return result;

        result = androidCall.CallStatic<bool>("IsInterstitialLoadReady");
        return result;
    }

    /// <summary>
    /// No wait time is tracked: this always reports true, and the paired show call goes straight to
    /// ShowInterstitialAd.
    /// </summary>
    public bool IsInterAd_WaitTimeOk()
    {
        return true;
    }

    public void ShowInterstitialAd_WaitTime()
    {
        ShowInterstitialAd();
    }

    public void ShowInterstitialAd()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        // The Java method name used here is spelled showInterteristalAd.
        androidCall.CallStatic("showInterteristalAd");
    }

    public bool IsRewardAdOk()
    {
        bool result = false;
        if (Application.platform != RuntimePlatform.Android)
            return result;
        result = androidCall.CallStatic<bool>("IsRewardAdReady");
        return result;

    }

    /// <summary>
    ///  1v1的激励视频
    /// </summary>
    /// <param name="action"></param>
    public void ShowRewardAd(System.Action<bool> action)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        AndroidJavaObject activity = AndroidJavaClassMgr.Instance.GetCurrentActivity();
        androidCall.CallStatic("showRewardAd");
    }

    public void ShowRewardAd2()
    {
        ShowRewardAd(null);
    }
    #region 全屏广告





    public bool IsFullScreenVideoAdReady()
    {
        bool result = false;
        if (Application.platform != RuntimePlatform.Android)
            return result;
        result = androidCall.CallStatic<bool>("IsFullScreenVideoAdReady");
        return result;
    }

    public void ShowFullScreenVideoAd()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        androidCall.CallStatic("showFullScreenVideoAd");
    }

    #endregion
    public void ShowExpressFeedAd()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        androidCall.CallStatic("showExpressFeedAd");
    }



    public void HideExpressFeedAd()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        androidCall.CallStatic("hideExpressFeedAd");
    }

    public bool IsExpressFeedReady()
    {
        bool result = false;
        if (Application.platform != RuntimePlatform.Android)
            return result;
        result = androidCall.CallStatic<bool>("isExpressFeedReady");
        return result;
    }
}

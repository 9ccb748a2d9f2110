/*
 * Implements IAdInterface by forwarding static calls through AndroidJavaClass for banner, cube,
 * interstitial, rewarded, full-screen video and feed ads. The static constructor binds the Java
 * class once. Init then passes the trimmed IDs from a TTAdConfig to the Java init call, and each
 * readiness, show or hide method calls the matching Java static method. When not running on
 * Android, where androidCall stays unassigned, each of these methods returns early or returns
 * false.
 */
using System;
using UnityEngine;

public class TTAD_Android : IAdInterface
{
    private static AndroidJavaClass androidCall;

    /// <summary>
    /// Runs before the type is first used. Off Android it leaves androidCall null, which is why
    /// each method repeats the platform check.
    /// </summary>
    static TTAD_Android()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        // Fetches the current activity before the Java class is bound; the returned value is not
        // kept here.
        AndroidJavaClassMgr.Instance.GetCurrentActivity();
        androidCall = new AndroidJavaClass("com.norvario.toutiaoad.TT_AD");
    }


    /************  初始化 ************/
    public TTAD_Android Init(TTAdConfig config)
    {
        // Each config field is trimmed, so a null field throws NullReferenceException, and an ID
        // made only of spaces becomes an empty string.
        string APP_ID = config.AdAppId.Trim();
        string SplashCodeID = config.SplashCodeID.Trim();
        string BannerCodeID = config.BannerCodeID.Trim();
        string CubeCodeID = config.CubeCodeID.Trim();
        string InterteristalCodeID = config.InterteristalCodeID.Trim();
        string FullScreenVideoCodeID = config.FullScreenVideoCodeID.Trim();
        string RewardVideoCodeID = config.RewardVideoCodeID.Trim();
        string FeedCodeID = config.FeedCodeID.Trim();
        string APP_Name = config.AppName.Trim();
        // The argument order must match the Java init signature: app ID, splash, banner, cube,
        // interstitial, full-screen video, reward video, feed, then app name.
        initTTArg(APP_ID, SplashCodeID, BannerCodeID, CubeCodeID, InterteristalCodeID, FullScreenVideoCodeID, RewardVideoCodeID,FeedCodeID, APP_Name);
        // Returning this lets a caller construct and initialise in one expression, as
        // TTAdsMgr.Init does.
        return this;
    }

    private static void initTTArg(string APP_ID, string SplashCodeID, string BannerCodeID, string CubeCodeID, string InterteristalCodeID, string FullScreenVideoCodeID, string RewardVideoCodeID,string FeedCodeID, string APP_Name)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        androidCall.CallStatic("init", APP_ID, SplashCodeID, BannerCodeID, CubeCodeID, InterteristalCodeID, FullScreenVideoCodeID, RewardVideoCodeID,FeedCodeID, APP_Name);
    }

    //重新初始化 SDK
    public void RetryInitSdk()
    {
        // Retrying only logs a warning; no Java call is made.
        Debug.LogWarning("-----重新加载sdk 暂时不可用-----");
    }
    //是否有横幅 Banner
    public bool IsBannerReady()
    {
        bool isOk = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isOk;
        }
        isOk = androidCall.CallStatic<bool>("IsBannerLoadReady");
        return isOk;
    }
    //展示横幅 Banner
    public void ShowBannerAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        androidCall.CallStatic("showBannerAd");
    }
    //隐藏横幅 Banner
    public void HideBannerAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        androidCall.CallStatic("hideBannerAd");
    }
    //是否有方块 Cube
    public bool IsCubeReady()
    {
        bool isOk = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isOk;
        }
        isOk = androidCall.CallStatic<bool>("IsCubeAdLoadReady");
        return isOk;
    }
    //展示方块 Cube
    public void ShowClueAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        androidCall.CallStatic("showCubeAd");
    }
    //隐藏方块 Cube
    public void HideClueAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        androidCall.CallStatic("hideCubeAd");
    }
    //插页广告
    public bool IsInterAdOk()
    {
        bool isOk = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isOk;
        }
        isOk = androidCall.CallStatic<bool>("IsInterstitialLoadReady");
        return isOk;
    }
    //插页广告
    public bool IsInterAd_WaitTimeOk()
    {
        // Always true, so ShowInterstitialAd_WaitTime shows at once and applies no wait.
        return true;
    }
    //插页广告
    public void ShowInterstitialAd_WaitTime()
    {
        // Delegates directly, so it shares ShowInterstitialAd's platform check.
        ShowInterstitialAd();
    }
    //插页广告
    public void ShowInterstitialAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        androidCall.CallStatic("showInterteristalAd");
    }
    // 激励视频
    public bool IsRewardAdOk()
    {
        bool isOk = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isOk;
        }
        isOk = androidCall.CallStatic<bool>("IsRewardAdReady");
        return isOk;
    }
    // 激励视频
    public void ShowRewardAd(Action<bool> action)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        // The action argument is not used here. TTAdsMgr.ShowRewardAd stores the same delegate in
        // OnAdRewarded, and RewardCallBack invokes it from there.
        AndroidJavaClassMgr.Instance.GetCurrentActivity();

        androidCall.CallStatic("showRewardAd");
    }
    // 激励视频
    public void ShowRewardAd2()
    {
        // Passing null has no effect, because ShowRewardAd never reads its action.
        this.ShowRewardAd(null);
    }
    // 全屏视频
    public bool IsFullScreenVideoAdReady()
    {
        bool isOk = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isOk;
        }
        isOk = androidCall.CallStatic<bool>("IsFullScreenVideoAdReady");
        return isOk;
    }
    // 全屏视频
    public void ShowFullScreenVideoAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        androidCall.CallStatic("showFullScreenVideoAd");
    }
    // 信息流
    public void ShowExpressFeedAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        androidCall.CallStatic("showExpressFeedAd");
    }
    // 信息流
    public void HideExpressFeedAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        androidCall.CallStatic("hideExpressFeedAd");
    }
    // 信息流
    public bool IsExpressFeedReady()
    {
        bool isOk = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isOk;
        }
        // Unlike the other readiness calls, this Java method name starts in lowercase; the name is
        // looked up exactly as written.
        isOk = androidCall.CallStatic<bool>("isExpressFeedReady");
        return isOk;
    }
}

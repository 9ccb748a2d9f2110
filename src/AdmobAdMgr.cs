/*
 * Static Admob entry points whose bodies are empty: the create, show and hide calls do nothing,
 * ShowRewardAd never invokes onAdRewarded, and every readiness query returns false, so no Admob ad
 * ever reports ready. AdmobConfig, below, is a ScriptableObject asset created from the EVVANOR
 * menu. It holds the Admob app id and the banner, cube, interstitial and reward IDs, all empty by
 * default.
 */
using System;
using UnityEngine;

public class AdmobAdMgr
{
    public static void Create()
    {
    }

    public static void ShowBannerAd()
    {
    }

    public static void HideBannerAd()
    {
    }

    public static void ShowCubeAd()
    {
    }

    public static void HideCubeAd()
    {
    }

    public static void ShowIntertertalAd()
    {
    }

    /// <summary>
    /// 视频激励广告
    /// </summary>
    /// <param name="onAdRewarded"></param>
    public static void ShowRewardAd(Action<bool> onAdRewarded)
    {
    }

    public static bool IsBannerLoadReady()
    {
        return false;
    }

    public static bool IsCubeAdLoadReady()
    {
        return false;
    }

    public static bool IsInterstitialLoadReady()
    {
        return false;
    }


    public static bool IsRewardAdLoadReady()
    {
        return false;
    }
}


[CreateAssetMenu(fileName = "AdmobAsset", menuName = "EVVANOR/CreatAdmobAsset")]
public class AdmobConfig : ScriptableObject
{
    [Header("AdMobAppID")]
    public string AdMobAppId = "";

    [Header("横幅bannerID")]
    public string BannerCodeID = "";

    [Header("方形广告ID")]
    public string CubeCodeID = "";

    [Header("插页ID_1")]
    public string InterteristalCodeID = "";

    [Header("激励ID")]
    public string RewardVideoCodeID = "";
}

using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The constructor ignores its type argument; the attribute only marks callbacks by name.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    //Type represents the type of the delegate 
    //that is callback to unmanaged code
    public MonoPInvokeCallbackAttribute(Type type) { }
}

/// <summary>
/// Each ad kind pairs a readiness query with a show call, and callers are expected to query first.
/// </summary>
public interface IAdInterface
{
    void RetryInitSdk();

    bool IsBannerReady();

    /// <summary>
    /// 横幅广告
    /// </summary>
    void ShowBannerAd();

    void HideBannerAd();

    bool IsCubeReady();

    /// <summary>
    /// 方形广告
    /// </summary>
    void ShowClueAd();

    void HideClueAd();

    bool IsInterAdOk();

    /// <summary>
    /// 插屏广告
    /// </summary>
    void ShowInterstitialAd();

    bool IsRewardAdOk();

    /// <summary>
    /// 激励广告
    /// </summary>
    /// <param name="action"></param>
    void ShowRewardAd(System.Action<bool> action);

    bool IsFullScreenVideoAdReady();

    /// <summary>
    /// 全屏广告
    /// </summary>
    void ShowFullScreenVideoAd();

    void ShowExpressFeedAd();


    void HideExpressFeedAd();

    bool IsExpressFeedReady();
}

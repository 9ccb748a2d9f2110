/*
 * Static ad entry points whose bodies are empty: the create, init, show and hide calls do nothing,
 * and every readiness query returns false. The instance methods that take a single string act on
 * notifications. They raise the interstitial-close action, report true through the static
 * OnAdRewarded, mark initialization done, log the message, or broadcast RewardClose through
 * EventCenter.
 */
using System;
using EVVANOR;
using UnityEngine;

public class FBAdsMgr : MonoBehaviour
{
    public static FBAdsMgr Instance;
    /// <summary>
    /// 给予奖励回调
    /// </summary>
    public static Action<bool> OnAdRewarded;

    public static void Create()
    {
    }

    static void Init()
    {
    }

    /// <summary>
    /// 视频激励广告
    /// </summary>
    /// <param name="onAdRewarded">true:广告完整播放; false:广告提前关闭</param>
    public static void ShowRewardAd(Action<bool> onAdRewarded)
    {
    }

    public static bool IsRewardAdLoadReady()
    {
        return false;
    }

    /// <summary>
    /// 显示Banner广告
    /// </summary>
    public static void ShowBannerAd()
    {
    }

    public static void HideBannerAd()
    {
    }


    public static void ShowIntertertalAd()
    {
    }

    public static void ShowIntertertalAd2()
    {
    }

    #region 全屏广告
    public static void ShowFullScreenVideoAd()
    {
    }


    #endregion

    /// <summary>
    /// 显示Cube广告
    /// </summary>
    public static void ShowCubeAd()
    {
    }

    public static void HideCubeAd()
    {
    }

    /// <summary>
    /// Banner Ad广告是否加载成功
    /// </summary>
    /// <return>ad is loaded</return>
    public static bool IsBannerLoadReady()
    {
        return false;
    }

    /// <summary>
    /// 插屏广告是否加载成功
    /// </summary>
    /// <return>ad is loaded</return>
    public static bool IsInterstitialLoadReady()
    {
        return false;
    }

    /// <summary>
    /// 全屏广告是否加载成功
    /// </summary>
    /// <return>ad is loaded</return>
    public static bool IsFullScreenVideoAdReady()
    {
        return false;
    }

    /// <summary>
    /// Cube Ad广告是否加载成功
    /// </summary>
    /// <return>ad is loaded</return>
    public static bool IsCubeAdLoadReady()
    {
        return false;
    }

    public static void ShowExpressFeedAd()
    {
    }


    public static void HideExpressFeedAd()
    {
    }

    public static bool IsExpressFeedReady()
    {
        return false;
    }

  

    /// <summary>
    /// This is an instance field, unlike the static OnAdRewarded, so it must be set on the same
    /// object whose InterstitialCloseCallBack runs.
    /// </summary>
    public Action OnInterestitialClose;
    void InterstitialCloseCallBack(string str)
    {
        if (OnInterestitialClose != null)
        {
            OnInterestitialClose();
        }
    }

    /// <summary>
    /// The flag is not inspected; any call reports true to OnAdRewarded.
    /// </summary>
    void RewardCallBack(string flag)
    {
        if (OnAdRewarded != null)
        {
            OnAdRewarded(true);
        }
    }

    /// <summary>
    /// Becomes true in InitCallBack and is never reset in this class.
    /// </summary>
    public bool IsInitOk;
    private void InitCallBack(string str)
    {
        IsInitOk = true;
    }

    private void TTCallBack(string str)
    {
        Debug.LogWarning(str);
    }

    /// <summary>
    /// Broadcasts RewardClose with a null payload, so listeners receive no data with it.
    /// </summary>
    private void RewardClose(string str)
    {
        EventCenter.SendEvent(EventCenterName.RewardClose, null);
    }


}

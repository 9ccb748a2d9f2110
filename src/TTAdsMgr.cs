/*
 * Static facade over one IAdInterface built from a TTAdConfig resource. Create makes a persistent
 * GameObject, stores it in Instance and loads the config. Each static method forwards through a
 * null-conditional call, so until Init succeeds the show calls do nothing and the readiness checks
 * return false. The private string-argument methods set the init flag, raise the
 * interstitial-close and reward delegates, or post events to EventCenter.
 */
using System;
using UnityEngine;
using EVVANOR;

public class TTAdsMgr : MonoBehaviour
{
    public static TTAdsMgr Instance;
    public static Action<bool> OnAdRewarded;
    public Action OnInterestitialClose;
    public bool IsInitOk = false;
 
 
    private static IAdInterface m_TTAd;

    public static void Create()
    {
        GameObject obj = new GameObject("TTAdsMgr");
       Instance = obj.AddComponent<TTAdsMgr>();
        DontDestroyOnLoad(obj);
        Init();
    }

    static void Init()
    {
        TTAdConfig config =null;
        string path = "";
        string platform = EVVANOR.Tools.GetPlatformName();  // IOS  Android  或 PC
        string ChannelName = EVVANORApp.ChannelName;  // vungle  头条SDK admob     
        // For example, platform "Android" and channel "X" give Android/X/TTAdAsset relative to a
        // Resources folder, joined with the host's directory separator.
        path = System.IO.Path.Combine(platform, ChannelName);
        path = System.IO.Path.Combine(path, "TTAdAsset");
        config = Resources.Load<TTAdConfig>(path);
        if (config == null)
        {
            UnityEngine.Debug.LogError("-------->没找到-穿山甲-广告配置文件:  Resources/" + path);
            return;
        }


        // TTAD_Android is used on every platform; off Android its calls return early or report
        // false.
        m_TTAd = new TTAD_Android().Init(config);
    }


    public static void ShowRewardAd(Action<bool> onAdRewarded)
    {
        // Replaces any earlier delegate, so RewardCallBack notifies only the most recent caller.
        OnAdRewarded = onAdRewarded;
        // 上报播放视频
        EVVANOR.EventCenter.SendEvent(EVVANOR.EventCenterName.PlayVideoName, EVVANOR.ADTYPE.A_TTAd.ToString());
        // The play event above is sent even when m_TTAd is null and no ad is shown.
        m_TTAd?.ShowRewardAd(onAdRewarded);
    }

    public static bool IsRewardAdLoadReady() {return  m_TTAd?.IsRewardAdOk()??false;}
    public static void ShowBannerAd(){m_TTAd?.ShowBannerAd();}
    public static void HideBannerAd(){m_TTAd?.HideBannerAd();}
    public static void ShowIntertertalAd() { m_TTAd?.ShowInterstitialAd(); }
    public static void ShowIntertertalAd2() {   m_TTAd?.ShowInterstitialAd();}
    public static void ShowFullScreenVideoAd() { m_TTAd?.ShowFullScreenVideoAd();    }
    public static void ShowCubeAd(){m_TTAd?.ShowClueAd();}
    public static void HideCubeAd(){ m_TTAd?.HideClueAd();  }
  
    public static bool IsBannerLoadReady() {  return m_TTAd?.IsBannerReady()??false;  }
    public static bool IsInterstitialLoadReady(){   return m_TTAd?.IsInterAdOk()??false;  }

    public static bool IsFullScreenVideoAdReady() { return m_TTAd?.IsFullScreenVideoAdReady()??false; }
    public static bool IsCubeAdLoadReady() {   return  m_TTAd?.IsCubeReady()??  false;  }

    public static void ShowExpressFeedAd(){m_TTAd?.ShowExpressFeedAd();}
    public static void HideExpressFeedAd(){ m_TTAd?.HideExpressFeedAd(); }
    public static bool IsExpressFeedReady(){return m_TTAd?.IsExpressFeedReady()??false; }
    //////////// 插屏显示call Back
    private void InterstitialClose(string str)
    {
        if (OnInterestitialClose != null)
            OnInterestitialClose();
    }

    /////////////////奖励回调
    private void RewardCallBack(string flag)
    {
        // The flag argument is ignored; every callback counts as rewarded.
        bool isRewarded = true;
        if (OnAdRewarded != null)
            OnAdRewarded(isRewarded);
    }

    private void InitCallBack(string ms)
    {
        IsInitOk = true;
    }
 
 
    private void TTCallBack(string str)
    {
        Debug.LogWarning(str);
    }

    private void RewardClose(string str)
    {
        EVVANOR.EventCenter.SendEvent(EVVANOR.EventCenterName.RewardClose , null);
    }

 
}

/*
 * Static ad facade mirroring TTAdsMgr's members. Its readiness checks return false and its show
 * and hide methods take no action, while ShowRewardAd only records the delegate that
 * RewardCallBack later invokes with true. The private string-argument callbacks set IsInitOk or
 * raise the stored delegates.
 */
using System;
using UnityEngine;

public class VIVOAdsMgr : MonoBehaviour
{
    private static VIVOAdsMgr m_Instance;
    public static VIVOAdsMgr Instance
    {
        get
        {
            // Reading Instance while m_Instance is null logs an error and still returns null, so
            // callers must check the result.
            if (m_Instance == null)
            {
                Debug.LogError("VIVOAdsMgr is NULL");
            }
            return m_Instance;
        }
    }
    public static Action<bool> OnAdRewarded;
    public Action OnInterestitialClose;
    [HideInInspector]
    public bool IsInitOk=false;

    private static AndroidJavaClass androidCall;


    public static void Create()
    {
    }
    static void Init()
    {
    }


    public static void ShowRewardAd(Action<bool> onAdRewarded)
    { 
        // Overwrites any earlier delegate, so a later RewardCallBack notifies only the latest
        // caller.
        OnAdRewarded = onAdRewarded; 
    }
    public static bool IsRewardAdLoadReady() { return false; }


    //横幅广告
    public static void ShowBannerAd()
    {
       
    }
    //隐藏横幅
    public static void HideBannerAd()
    {
        
    }

    public static void ShowIntertertalAd() { }
    public static void ShowCubeAd(){}
    public static void HideCubeAd() { }
  
    public static bool IsBannerLoadReady() {return false;}
    public static bool IsInterstitialLoadReady(){  return false;}
    public static bool IsFullScreenVideoAdReady() {return false;    }
    public static bool IsCubeAdLoadReady() {return false; }
    //////////// 插屏显示call Back
    private void InterstitialClose(string str)
    {
        if (OnInterestitialClose != null)
            OnInterestitialClose();
    }

    /////////////////奖励回调
    private void RewardCallBack(string flag)
    {
        // The flag string is ignored; the reward is always reported as true.
        bool isRewarded = true;
        if (OnAdRewarded != null)
            OnAdRewarded(isRewarded);
    }
    
    private void InitCallBack(string ms)
    {
        IsInitOk = true;
    }
    public static void OnExit()
    {
    }
}

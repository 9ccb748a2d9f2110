/*
 * Static rewarded and interstitial entry points. Both readiness checks return false, ShowRewardAd
 * only stores its delegate in OnAdRewarded, and the other methods, the pause handler included,
 * take no action.
 */
using Norvario.SDK;
using System;
using UnityEngine;

public class VungleAdMgr : MonoBehaviour
{
    public static VungleAdMgr Instance;
    public static Action<bool> OnAdRewarded;
    bool isRewardAdOk=false; //激励视频 Ok
    bool isLoading =false;

    public static void Create()
    {
    }
    void  Init()
    {
        // Init sets both flags back to false.
        isRewardAdOk = false; //激励视频 Ok
        isLoading = false;
    }


    #region 监听回调

    private void initializeEventHandlers()
    {
    }



    private void loadAdReward()
    {
    }

    #endregion 监听回调


    //激励视频Ok
    public static bool IsRewardAdOk() 
    {
       return false;
    }

    public static bool IsInterAdOk() 
    {
        return false;
    }

    public static void ShowRewardAd(Action<bool> onAdRewarded)
    {
        OnAdRewarded = onAdRewarded;
    }
    /// <summary>
    ///  插页广告
    /// </summary>

    public static void ShowIntertertalAd()
    {
    }

    private void OnApplicationPause(bool pauseStatus)
    {
    }
}

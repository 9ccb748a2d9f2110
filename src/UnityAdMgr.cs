/*
 * Static ad entry points shaped like the other managers; the readiness checks return false, and
 * Create and the show methods do nothing.
 */
using System;
using UnityEngine;

public class UnityAdMgr: MonoBehaviour
{

    public static void Create()
    {
    }


    public static void ShowInterstitialAd()
    {
    }
    public static void ShowRewardAd(Action<bool> onAdRewarded)
    {
    }
    public static bool IsRewardAdLoadReady()
    {
        return false;
    }
    //////////// 获取插屏
    public static bool IsInterstitialLoadReady()
    {
        return false;
    }
}

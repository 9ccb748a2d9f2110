using System;

/// <summary>
/// Wrapper of an ad network whose SDK is not in this build: the instance makes itself on first use,
/// no ad is ever ready and nothing is shown.
/// </summary>
public class HuoXingRenMgr
{
    private static HuoXingRenMgr m_Instance;
    public static HuoXingRenMgr Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new HuoXingRenMgr();
            return m_Instance;
        }
    }

    public void Init()
    {
    }

    public bool IsRewardAdLoadReady() { return false; }

    public void ShowInterstitialAd() { }

    /// <summary>
    /// Never called back: the ad is never ready.
    /// </summary>
    public void ShowRewardAd(Action<bool> onAdRewarded) { }
}

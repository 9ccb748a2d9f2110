using UnityEngine;
using System;

/// <summary>
/// Serializable lets Unity save and load the public fields below as this object's data.
/// </summary>
[Serializable]
public  class AdConfigData
{
    /// <summary>
    /// 通用广告CD 时间 （强弹插屏的CD 为  5分钟)
    /// </summary>
    public int NormalAdCD = 240;

    /// <summary>
    /// APP_ID  APPV_KEY(有APPV_KEY的项目可以保留这里)
    /// </summary>
    public string APP_ID = "";
    /// <summary>
    /// Fields come in pairs per platform. Each _Ios field has an _Android counterpart further down,
    /// and adding one means adding both.
    /// </summary>
    public string APPV_KEY = "";
    public string PLATP_KEY = "";
    /// <summary>
    /// Unity 广告的ID
    /// </summary>
    public string UnityAdId_Ios = "";

    /// <summary>
    /// Admob 广告的ID
    /// </summary>
    public string AdMobAppId_Ios = "";
    /// <summary>
    /// Admob 广告Info
    /// </summary>
    public string MobBannderId_Ios = "";
    public string MobRectBannderId_Ios = "";
    public string MobInterstitialId_Ios = "";


    public string MobRewardAdId_Ios = "";
    /// <summary>
    /// Vungle 广告的ID
    /// </summary>
    public string VungleId_Ios = "";
    /// <summary>
    /// 两个广告ID，第一个 为正式的视频ID,第二个为插屏ID
    /// </summary>
    public string[] VungleAdIds_Ios = { "", "" };


    /// <summary>
    /// 穿山甲广告ID
    /// </summary>
    public string TT_AdId_Ios = "";
    /// <summary>
    /// Unlike TTAdConfig, the TT_ groups have no splash or feed slot.
    /// </summary>
    public string TT_AppName_Ios = "";
    public string TT_BannerCodeID_Ios = "";
    public string TT_CubeCodeID_Ios = "";
    public string TT_InterteristalCodeID_Ios = "";
    public string TT_FullScreenVideoCodeID_Ios = "";
    public string TT_RewardVideoCodeID_Ios = "";


    /// <summary>
    /// Unity 广告的ID
    /// </summary>
    public string UnityAdId_Android = "";

    /// <summary>
    /// Admob 广告的ID
    /// </summary>
    public string AdMobAppId_Android = "";
    /// <summary>
    /// Admob 广告Info
    /// </summary>
    public string MobBannderId_Android = "";
    public string MobRectBannderId_Android = "";
    public string MobInterstitialId_Android = "";


    public string MobRewardAdId_Android = "";
    /// <summary>
    /// Vungle 广告的ID
    /// </summary>
    public string VungleId_Android = "";
    /// <summary>
    /// 两个广告ID，第一个 为正式的视频ID,第二个为插屏ID
    /// </summary>
    public string[] VungleAdIds_Android = { "", "" };


    /// <summary>
    /// 穿山甲广告ID
    /// </summary>
    public string TT_AdId_Android = "";
    public string TT_AppName_Android = "";
    public string TT_BannerCodeID_Android = "";
    public string TT_CubeCodeID_Android = "";
    public string TT_InterteristalCodeID_Android = "";
    public string TT_FullScreenVideoCodeID_Android = "";
    public string TT_RewardVideoCodeID_Android = "";

}

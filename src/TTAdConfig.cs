/*
 * Inspector asset holding the per-app ad IDs that TTAD_Android.Init trims and sends to the Java
 * layer. It is created from the asset menu, and TTAdsMgr loads it from Resources.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TTAdAsset", menuName = "EVVANOR/CreatTTAdAsset")]
public class TTAdConfig : ScriptableObject
{
    [Header("广告AppID *必填")]
    public string AdAppId = "";
    [Header("***游戏名称 如果有广告ID此为必填参数**")]
    public string AppName = "";
    [Header("横幅bannerID")]
    public string BannerCodeID = "";
    [Header("方形广告ID")]
    public string CubeCodeID = "";
    [Header("插页ID_1")]
    public string InterteristalCodeID = "";
    /// <summary>
    /// TTAD_Android.Init does not pass InterteristalCodeID2, GameName or PackageName to the Java
    /// layer.
    /// </summary>
    [Header("*** 插页ID_2 (无用)***")]
    public string InterteristalCodeID2 = "";
    [Header("激励ID")]
    public string RewardVideoCodeID = "";
    [Header("全屏视频ID")]
    public string FullScreenVideoCodeID = "";
    [Header("开屏ID")]
    public string SplashCodeID = "";
    [Header("信息流ID")]
    public string FeedCodeID = "";
    [Header("可以不用填写,只是备忘")]
    public string GameName = "";
    [Header("可以不用填写,只是备忘")]
    public string PackageName = "";

}

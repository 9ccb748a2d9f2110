/*
 * Asset created from the EVVANOR menu. It holds the ad app id, marked as required, and the splash,
 * banner, cube, interstitial and reward IDs, all empty by default; the last two fields are memos
 * only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GDTAdAsset", menuName = "EVVANOR/CreatGDTAdAsset")]
public class GDTAdConfig : ScriptableObject
{
    [Header("广告AppID *必填")]
    public string AdAppId = "";

    [Header("开屏ID")]
    public string SplashCodeID = "";

    [Header("横幅bannerID")]
    public string BannerCodeID = "";

    [Header("方形广告ID")]
    public string CubeCodeID = "";

    [Header("插页ID")]
    public string InterteristalCodeID = "";

    [Header("激励ID")]
    public string RewardVideoCodeID = "";

    [Header("可以不用填写,只是备忘")]
    public string GameName = "";

    [Header("可以不用填写,只是备忘")]
    public string PackageName = "";
}

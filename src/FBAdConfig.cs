/*
 * Asset created from the EVVANOR menu that holds ad IDs. FBAD_Android.Init reads the banner, cube,
 * interstitial and reward IDs; it does not read the second interstitial ID or the two memo fields.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FBAdAsset", menuName = "EVVANOR/CreatFBAdAsset")]
public class FBAdConfig : ScriptableObject
{
    [Header("横幅bannerID")]
    public string BannerCodeID = "";

    [Header("方形广告ID")]
    public string CubeCodeID = "";

    [Header("插页ID")]
    public string InterteristalCodeID = "";

    [Header("*** 插页ID_2 (无用)***")]
    public string InterteristalCodeID2 = "";

    [Header("激励ID")]
    public string RewardVideoCodeID = "";

    [Header("可以不用填写,只是备忘")]
    public string GameName = "";

    [Header("可以不用填写,只是备忘")]
    public string PackageName = "";
}

/*
 * Inspector asset holding the union app ID, the ad app ID and the ad unit IDs for banner, two
 * interstitials, reward and splash, created from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "VivoAsset", menuName = "EVVANOR/CreatVivoAsset")]
public class VivoConfig : ScriptableObject
{
    [Header("联运AppID")]
    public string UnionAppId = "";
    [Header("广告AppID")]
    public string AdAppId = "";
    [Header("横幅bannerID")]
    public string BannerCodeID = "";
    [Header("插页ID_1")]
    public string InterteristalCodeID = "";
    [Header("插页ID_2")]
    public string InterteristalCodeID2 = "";
    [Header("激励ID")]
    public string RewardVideoCodeID = "";
    [Header("开屏ID")]
    public string SplashCodeID = "";

}

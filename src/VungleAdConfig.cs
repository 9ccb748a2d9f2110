/*
 * Inspector asset holding an app ID plus default and rewarded placement IDs.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "VungleAdAsset", menuName = "EVVANOR/CreatVungleAdAsset")]
public class VungleAdConfig : ScriptableObject
{
 
    [Header("广告ID")]
    public string AdId = "";
    public string DefaultID = "";
    public string RewardedID = "";
 }

using UnityEngine;

/// <summary>
/// Created from the EVVANOR menu; holds only the Unity Ads ID.
/// </summary>
[CreateAssetMenu(fileName = "UnityAdAsset", menuName = "EVVANOR/CreatUnityAdAsset")]
public class UnityAdsConfig : ScriptableObject
{
    [Header("广告ID")]
    public string AdId = "";
}

/*
 * Holds one loaded AssetBundle as a value in the manager's loaded table.
 */
using UnityEngine;

/// <summary>
/// 数据缓存
/// </summary>
public class LoadedAssetBundle
{
    public AssetBundle m_AssetBundle { get; }

    public LoadedAssetBundle(AssetBundle AssetBundle)
    {
        m_AssetBundle = AssetBundle;
    }
}

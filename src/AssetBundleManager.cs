/*
 * Loads AssetBundles from a per-platform folder under StreamingAssets and hands out assets and
 * scenes from them. A bundle sits in the pending-request table while an async load runs, or in the
 * loaded table once it is usable, and Update moves finished requests from the first table to the
 * second each frame. Asset and scene calls only proceed for bundles in the loaded table. Init must
 * run before any bundle load, because it builds the folder prefix that both load methods use.
 */
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 资源管理-Load、Unload AssetBundle,管理资源加载返回
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
    /// <summary>
    /// Bundles that are ready for use. LoadAssetBundle or Update adds each entry once, and nothing
    /// in this class removes it.
    /// </summary>
    private Dictionary<AssetBundleNames, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<AssetBundleNames, LoadedAssetBundle>();

    /// <summary>
    /// Async loads still in flight. A name is never in both tables at once, because both load
    /// methods return early when the name is already in either one.
    /// </summary>
    private Dictionary<AssetBundleNames, AssetBundleCreateRequest> m_AssetBundleRequests = new Dictionary<AssetBundleNames, AssetBundleCreateRequest>();

    private static AssetBundleManager m_Instance;
    public static AssetBundleManager Instance
    {
        get
        {
            // Created on first access as a component on the GameManager's object, so
            // GameManager.Instance must be reachable by then.
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<AssetBundleManager>();
            }
            return m_Instance;
        }
    }
    public bool IsLoadAseetBundle
    {
        get { return m_AssetBundleRequests.Count > 0; }
    }

    /// <summary>
    /// Folder prefix that ends in a separator, so appending the bundle name gives the file path. It
    /// stays null until Init runs.
    /// </summary>
    private string m_LoadingAssetPath;

    public static string GetPlatformName()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            case RuntimePlatform.WebGLPlayer:
                return "WebGL";
            case RuntimePlatform.WindowsPlayer:
                return "Windows";
            case RuntimePlatform.OSXPlayer:
                return "OSX";
        }
        return null;
    }
    #region "get LoadedAssetBundle"
    public bool GetLoadedAssetBundle(AssetBundleNames AssetBundleName, out LoadedAssetBundle LoadedAssetBundle)
    {
        LoadedAssetBundle = null;

        if (!m_LoadedAssetBundles.TryGetValue(AssetBundleName, out LoadedAssetBundle))
        {
            return false;
        }
        return true;
    }
    #endregion

    public void Init()
    {
        // Example: on Android the prefix becomes the StreamingAssets path followed by Android/,
        // and a bundle whose enum member is X then loads from the file X in that folder.
        m_LoadingAssetPath = Path.Combine(Application.streamingAssetsPath, GetPlatformName() + "/");
    }

    #region "Load AssetBundle"
    /// <summary>
    /// Load AssetBundle
    /// </summary>
    public AssetBundleCreateRequest LoadAssetBundleAsync(AssetBundleNames assetBundleName)
    {
        // 如果已经加载就不加了
        if (m_LoadedAssetBundles.ContainsKey(assetBundleName))
        {
            // Null here means the bundle is already usable, not that the load failed, so callers
            // that yield on the result must check for null.
            return null;
        }

        AssetBundleCreateRequest assetBundleCreateRequest;
        if (m_AssetBundleRequests.TryGetValue(assetBundleName, out assetBundleCreateRequest))
        {
            // A repeat call while the load is pending returns the same request, so only one file
            // load runs per name.
            return assetBundleCreateRequest;
        }

        assetBundleCreateRequest = AssetBundle.LoadFromFileAsync(m_LoadingAssetPath + assetBundleName);

        m_AssetBundleRequests.Add(assetBundleName, assetBundleCreateRequest);

        return assetBundleCreateRequest;
    }

    /// <summary>
    /// Load AssetBundle
    /// </summary>
    public void LoadAssetBundle(AssetBundleNames assetBundleName)
    {
        // 如果已经加载就不加了
        if (m_LoadedAssetBundles.ContainsKey(assetBundleName))
        {
            return;
        }

        AssetBundleCreateRequest assetBundleCreateRequest;
        if (m_AssetBundleRequests.TryGetValue(assetBundleName, out assetBundleCreateRequest))
        {
            // While an async load of this bundle is pending, the call returns without loading. The
            // bundle stays unusable until Update moves the finished request.
            return;
        }

        var assetBundle = AssetBundle.LoadFromFile(m_LoadingAssetPath + assetBundleName);

        m_LoadedAssetBundles.Add(assetBundleName, new LoadedAssetBundle(assetBundle));
    }
    #endregion

    #region "Update AssetBundleRequest"
    private void Update()
    {
        // Finished names are collected first and removed after the loop, because removing from a
        // Dictionary while enumerating it throws.
        var assetBundleNameList = new List<AssetBundleNames>();
        foreach (var kv in m_AssetBundleRequests)
        {
            if (kv.Value.isDone)
            {
                // Each finished request becomes a loaded entry in the frame where Update first
                // sees isDone.
                m_LoadedAssetBundles.Add(kv.Key, new LoadedAssetBundle(kv.Value.assetBundle));
                assetBundleNameList.Add(kv.Key);
            }
        }
        for (var i = 0; i < assetBundleNameList.Count; ++i)
        {
            m_AssetBundleRequests.Remove(assetBundleNameList[i]);
        }
    }
    #endregion
    #region "Load Asset"
    /// <summary>
    /// Load Asset  AssetBundle需要先加载
    /// </summary>
    public T LoadAsset<T>(AssetBundleNames AssetBundleName, string AssetName) where T : Object
    {
        LoadedAssetBundle LoadedAssetBundle;
        if (GetLoadedAssetBundle(AssetBundleName, out LoadedAssetBundle))
        {
            return LoadedAssetBundle.m_AssetBundle.LoadAsset<T>(AssetName);
        }
        else
        {
            Debug.LogError("There is no asset with name \"" + AssetName + "\" in loadedAssetBundle " + AssetBundleName);
        }

        return null;
    }
    /// <summary>
    /// Load Asset Async
    /// </summary>
    public LoadAssetOperationBase LoadAssetAsync<T>(AssetBundleNames AssetBundleName, string AssetName, LoadFinishCallBack CallBack = null) where T : Object
    {
        LoadAssetOperationBase LoadAssetOperation = null;
        LoadedAssetBundle LoadedAssetBundle;
        if (GetLoadedAssetBundle(AssetBundleName, out LoadedAssetBundle))
        {
            // The asset request starts here. Without a loaded bundle the method returns null and
            // logs nothing.
            LoadAssetOperation = new LoadAssetOperation(LoadedAssetBundle.m_AssetBundle.LoadAssetAsync<T>(AssetName), CallBack);
        }
        return LoadAssetOperation;
    }

    #endregion

    #region "Load Scence"
    /// <summary>
    /// Load Level  AssetBundle需要先加载
    /// </summary>
    public void LoadLevel(AssetBundleNames AssetBundleName, string LevelName, LoadSceneMode LoadMode = LoadSceneMode.Single)
    {
        if (m_LoadedAssetBundles.ContainsKey(AssetBundleName))
        {
            // The scene is loaded by its name. The bundle check only makes sure the named bundle
            // is in the loaded table.
            SceneManager.LoadScene(LevelName, LoadMode);
        }
        else
        {
            Debug.LogError("There is no AssetBundle with name \"" + AssetBundleName);
        }
    }
    /// <summary>
    /// Load Level Asyn
    /// </summary>
    public LoadOperationBase LoadLevelAsync(AssetBundleNames AssetBundleName, string LevelName, LoadSceneMode LoadMode = LoadSceneMode.Single, System.Action CallBack = null)
    {
        LoadOperationBase LoadLevelOperation = null;
        if (m_LoadedAssetBundles.ContainsKey(AssetBundleName))
        {
            // Constructing the operation starts the scene load at once, so the returned object is
            // only for polling progress or yielding on.
            LoadLevelOperation = new LoadLevelOperation(LevelName, LoadMode, CallBack);
        }
        else
        {
            Debug.LogError("There is no AssetBundle with name \"" + AssetBundleName);
        }
        return LoadLevelOperation;
    }
    #endregion
}

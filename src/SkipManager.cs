/*
 * Loads a JSON list of skip costs from the game data bundle and answers how much gold skipping a
 * given ID costs. A static constructor creates the single manager object the first time the type
 * is used and keeps it across scene loads. Until Init loads a config, GetSkipGold returns -1. The
 * cost it picks depends on whether IAPManager reports the free type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 跳关管理器
/// </summary>
public class SkipManager : MonoBehaviour
{
    private static SkipManager m_Instance;
    private SkipConfig m_SkipData;

    static SkipManager()
    {
        try
        {
            GameObject singletonObj = new GameObject("SkipManager");
            m_Instance = singletonObj.AddComponent<SkipManager>();
            DontDestroyOnLoad(singletonObj);
        }
        catch (UnityException)
        {
            Debug.LogWarning("It looks like you have the SkipManager on a GameObject in your scene. Please remove the script from your scene.");
        }
    }

    /// <summary>
    /// SkipManager的实例
    /// </summary>
    public static SkipManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                Debug.LogWarning(" SkipManager is NUll");
            }
            return m_Instance;
        }
    }

    public void Init(string fileName)
    {
        //读取配置文件
        TextAsset textAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, fileName);
        SkipConfig instance = null;

        // A missing asset sets the data to null, while a parse error returns early and keeps
        // whatever was loaded before.
        if (textAsset != null)
        {
            try
            {
                instance = JsonUtility.FromJson<SkipConfig>(textAsset.text);
            }
            catch (System.Exception)
            {
                Debug.LogError("跳过配置文件错误!");
                return;
            }
        }

        m_SkipData = instance;
    }


    /// <summary>
    /// 获取花费
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public int GetSkipGold(string ID)
    {
        if(m_SkipData != null)
        {
            return m_SkipData.GetGold(ID);
        }
        // -1 means no config is loaded; GetGold also returns -1 for an unknown ID.
        return -1;

    }
}

[Serializable]
public class SkipConfig
{
    public List<SkipInfo> skipConfig;

    public int GetGold(string ID)
    {
        // Linear search; the first entry with a matching ID wins.
        for (int i = 0; i < skipConfig.Count; i++)
        {
            if (skipConfig[i].ID == ID)
            {
                if(IAPManager.IAPtype == IAPTYPE.Free)
                {
                    return skipConfig[i].UseGold_Free;
                }
                else
                       return skipConfig[i].UseGold;
            }
        }
        return -1;
    }
}

[Serializable]
public class SkipInfo
{
    public string ID;
    public int UseGold;
    public int UseGold_Free;
    public string Des;
}

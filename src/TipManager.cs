/*
 * Holds tip configuration, per-language tip texts and the list of tips bought so far, which is
 * read from and written back to the file "GameTips". Init(string, string) loads both config assets
 * from the game data bundle. Init(TextAsset) parses the config, then reloads the bought list and
 * sorts it. A tip belongs to a mission through the number before the first underscore in its ID.
 * Gold costs switch on IAPManager's type, and texts switch on GameDataManager.Language.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 提示管理器
/// </summary>
public class TipManager : MonoBehaviour
{
    private static TipManager m_Instance;
    private TipData m_TipData;
    private Tipsword m_Tipsword;
    private List<string> m_GameTips; //当前游戏购买的提示列表

    /// <summary>
    /// Runs on first use of the type and creates one persistent manager object; if Unity refuses,
    /// only a warning is logged and Instance stays null.
    /// </summary>
    static TipManager()
    {
        try
        {
            GameObject singletonObj = new GameObject("TipManager");
            m_Instance = singletonObj.AddComponent<TipManager>();
            DontDestroyOnLoad(singletonObj);
        }
        catch (UnityException)
        {
            Debug.LogWarning("It looks like you have the TipManager on a GameObject in your scene. Please remove the script from your scene.");
        }
    }

    /// <summary>
    /// TipManager的实例
    /// </summary>
    public static TipManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                Debug.LogWarning(" TipManager is NUll");
            }
            return m_Instance;
        }
    }

    public void Init(TextAsset textAsset)
    {
        TipData instance = null;

        if (textAsset != null)
	    {
            try
            {
                instance = JsonUtility.FromJson<TipData>(textAsset.text);
            }
            catch (System.Exception)
            {
                Debug.LogError("提示配置文件错误!");
                // A parse error returns here, so the bought list is not reloaded on this call.
                return;
            }
         }

        m_TipData = instance;

        //初始化当前游戏已购买提示
        string content = FileManager.ReadFile("GameTips");
        try
        {
            // Any failure here is swallowed; the check below creates an empty list when none
            // exists yet.
            m_GameTips = JsonUtility.FromJson<Serialization<string>>(content).ToList();
            // Sorting uses string.CompareTo, so "10_1" comes before "2_1".
            m_GameTips.Sort((a, b) => { return a.CompareTo(b); });
        }
        catch (System.Exception)
        {
        }
        if (m_GameTips == null)
        {
            //解析失败
            m_GameTips = new List<string>();
        }
    }

    public void Init(string tipConfigName, string tipwordName)
    {
        //读取配置文件
        TextAsset textAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, tipConfigName);
        Init(textAsset);

        //多语言初始化
        textAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, tipwordName);
        InitTipWord(textAsset);
    }


    void InitTipWord(TextAsset textAsset)
    {
        Tipsword instance = null;
        if (textAsset != null)
        {
            try
            {
                instance = JsonUtility.FromJson<Tipsword>(textAsset.text);
            }
            catch (System.Exception)
            {
                Debug.LogError("提示多语言配置文件错误!");
                return;
            }
        }

        m_Tipsword = instance;
    }


    /// <summary>
    /// 清楚数据
    /// </summary>
    public void ClearData()
    {
        // Empties only the list in memory; the saved file keeps its contents until the next
        // AddUnLock writes.
        m_GameTips.Clear();
    }


    /// <summary>
    /// 获取当前关卡的所有提示列表
    /// </summary>
    /// <param name="mission"></param>
    /// <returns></returns>
    public List<TipsInfo> GetNowMissionAllTipsInfo(int mission)
    {
        List<TipsInfo> returnInfos = new List<TipsInfo>();
        // Scans every config entry and keeps those whose ID prefix equals mission.
        for (int i = 0; i < m_TipData.tipConfig.Count; i++)
        {
            int missionID = m_TipData.tipConfig[i].GetMissionId();
            if (missionID == mission)
            {
                returnInfos.Add(m_TipData.tipConfig[i]);
            }
        }
        // No matching tip returns null rather than an empty list, unlike GetMissionAreadyBuyTips.
        if(returnInfos.Count > 0)
            return returnInfos;
        return null;
    }

    public List<string> GetMissionAreadyBuyTips(int mission)
    {
        List<string> returnTips = new List<string>();
        for (int i = 0; i < m_GameTips.Count; i++)
        {
            string itemTip = m_GameTips[i];
            int missionID = 0;
            // An ID whose prefix does not parse counts as mission 0, as in TipsInfo.GetMissionId.
            int.TryParse(itemTip.Split('_')[0],out missionID);
            if (missionID == mission)
                returnTips.Add(itemTip);
        }
        return returnTips;
    }

    public void ShortGameTips()
    {
        m_GameTips.Sort((a, b) => { return a.CompareTo(b); });
    }

    /// <summary>
    /// 提示是否已经解锁
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public bool IsUnLock(string ID)
    {
        for (int i = 0; i < m_GameTips.Count; ++i)
        {
            if (m_GameTips[i] == ID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true even for an ID already bought; that case only logs an error and neither adds
    /// nor saves.
    /// </summary>
    bool AddUnLock(string ID)
    {
        //解锁一个新的提示
        bool IsExist = false;
        for (var i = 0; i < m_GameTips.Count; i++)
        {
            if (m_GameTips[i] == ID)
            {
                Debug.LogError("=====当前提示已经购买过了:" + ID + "======");
                IsExist = true;
                break;
            }
        }
        if (IsExist == false)
        {
            // New IDs are appended unsorted, and ShortGameTips restores the order. Each new ID
            // rewrites the whole list to the file.
            m_GameTips.Add(ID);
            string jsonStr = JsonUtility.ToJson(new Serialization<string>(m_GameTips));
            FileManager.WriteFile("GameTips", jsonStr);
        }
        return true;
    }

    /// <summary>
    /// 添加解锁物品
    /// </summary>
    /// <param name="ID">ID.</param>
    public static void AddUnLockTip(string ID)
    {
        // Goes through Instance, so it needs the singleton created by the static constructor.
        Instance.AddUnLock(ID);
    }


    /// <summary>
    /// 根据ID获取提示信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public TipsInfo GetTipInfoByID(string id)
    {

        return m_TipData.GetTipInfoByID(id);
    }

    public string GetTipWord(string id)
    {

        return m_Tipsword.GetTipWord(id);
    }
}

[Serializable]
public class TipData
{
    public List<TipsInfo> tipConfig;

    /// <summary>
    /// 根据ID获取提示信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public TipsInfo GetTipInfoByID(string id)
    {
        for (int i = 0; i < tipConfig.Count; i++)
        {
            if (tipConfig[i].ID == id)
            {
                return tipConfig[i];
            }
        }
        return null;
    }

    public void RemoveTipInfoByID(string id)
    {
        for (int i = 0; i < tipConfig.Count; i++)
        {
            if (tipConfig[i].ID == id)
            {
                // Only the first entry with this ID is removed.
                tipConfig.RemoveAt(i);
                break;
            }
        }
    }
}

[Serializable]
public class TipsInfo
{
    public string ID;
    public string PicName;
    public int UseGold;
    public int UseGold_Free;
    public string Condition;
    public string InScene;
    public string Des;
    public int Gold
    {
        get
        {
            // Free-type builds charge UseGold_Free; all others charge UseGold.
            if (IAPManager.IAPtype == IAPTYPE.Free)
            {
                return UseGold_Free;
            }
            else
                return UseGold;
        }
    }

    public int GetMissionId()
    {
        int missionId = 0;
        // Example: ID "12_3" gives 12; an ID whose first part is not a number gives 0.
        int.TryParse(ID.Split('_')[0], out missionId);
        return missionId;
    }
}

[Serializable]
public class Tipsword
{
    public List<Tipword> tipsword;


    public string GetTipWord(string ID)
    {
        for (int i = 0; i < tipsword.Count; i++)
        {
            if (tipsword[i].ID == ID)
            {

                // Chinese and Japanese pick their own text, every other language falls back to
                // TextEN, and an unknown ID returns an empty string.
                if (GameDataManager.Language == (int)AVGTextLanguage.Chinese)
                {
                    return tipsword[i].TextCN;
      
                }
                else if (GameDataManager.Language == (int)AVGTextLanguage.JP)
                {
                    return tipsword[i].TextJP;
                }
                else
                   return tipsword[i].TextEN;
            }
        }
        return string.Empty;
    }


}

[Serializable]
public class Tipword
{
    public string ID;
    public string TextCN;
    public string TextEN;
    public string TextJP;
}

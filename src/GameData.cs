/*
 * Keeps the game's saved state in static dictionaries and lists, and loads read-only tables from
 * the gamedatas asset bundle. Global settings live in one "Setting" file. Each mission has its own
 * key/value file and bag file, chosen by GetMissionDatas, which must run before any mission or bag
 * call. Every save method updates memory first, then rewrites the whole file as JSON through the
 * Serialization wrappers at the bottom. Load methods fall back to empty collections when a file
 * can't be read or parsed, so the next save replaces the damaged file.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public static class GameDataManager
{
    /// <summary>
    /// Item table keyed by column 0 of each row of the BagItems asset; the full row is kept so
    /// GetItemInfo can read the other columns.
    /// </summary>
    public static Dictionary<string, string[]> m_BagItemDic { get; private set; }

    /// <summary>
    /// Chat id from column 0, mapped to its column 1 text split on ';'.
    /// </summary>
    public static Dictionary<string, string[]> m_ChatParagraphDic { get; private set; }

    /// <summary>
    /// Filled by LanguageManager from ChatTexts column 8, not loaded in this class.
    /// </summary>
    public static Dictionary<string, int> m_ChatManDic { get; private set; }
    public static Dictionary<string, string> m_SettingDic { get; private set; }

    /// <summary>
    /// Per-mission key/value store; stays null until InitMissionData runs.
    /// </summary>
    public static Dictionary<string, string> m_MissionDic { get; private set; }

    /// <summary>
    /// Item keys held in the current mission, in pickup order; duplicates are kept.
    /// </summary>
    public static List<string> m_BagData { get; private set; }

    /// <summary>
    /// Integer settings are stored as text and parsed on every read; a stored value that isn't an
    /// integer makes int.Parse throw.
    /// </summary>
    public static int AdCount
    {
        get
        {
            return int.Parse(GetSetttingData("AdCount", "0"));
        }
        set
        {
            SaveSetting("AdCount", value.ToString());
        }
    }

    public static int Gold
    {
        get
        {
            return int.Parse(GetSetttingData("Gold", "0"));
        }
        set
        {
            SaveSetting("Gold", value.ToString());
        }
    }

    /// <summary>
    /// bool.ToString writes "True" or "False", and the getter accepts only the exact "True", so a
    /// missing key reads as false.
    /// </summary>
    public static bool IsBuyAd
    {
        get
        {
            if (GetSetttingData("BuyAd", "False") != "True")
            {
                return false;
            }
            return true;
        }
        set
        {
            SaveSetting("BuyAd", value.ToString());
        }
    }

    public static bool IsAppraise
    {
        get
        {
            if (GetSetttingData("Appraise", "False") != "True")
            {
                return false;
            }
            return true;
        }
        set
        {
            SaveSetting("Appraise", value.ToString());
        }
    }

    /// <summary>
    /// Defaults to "True", so sound stays on until the player turns it off.
    /// </summary>
    public static bool IsOpenSound
    {
        get
        {
            if (GetSetttingData("OpenSound", "True") != "True")
            {
                return false;
            }
            return true;
        }
        set
        {
            SaveSetting("OpenSound", value.ToString());
        }
    }

    public static bool IsPrivacyOk
    {
        get
        {
            if (GetSetttingData("IsPrivacyOk", "False") != "True")
            {
                return false;
            }
            return true;
        }
        set
        {
            SaveSetting("IsPrivacyOk", value.ToString());
        }
    }

    /// <summary>
    /// -1 means no language chosen yet; LanguageManager.Init replaces it and then uses the value as
    /// a column index into the text rows.
    /// </summary>
    public static int Language
    {
        get
        {
            return int.Parse(GetSetttingData("Language", "-1"));
        }
        set
        {
            SaveSetting("Language", value.ToString());
        }
    }

    public static int LastMission
    {
        get
        {
            return int.Parse(GetSetttingData("LastMission", "-1"));
        }
        set
        {
            SaveSetting("LastMission", value.ToString());
        }
    }

    /// <summary>
    /// Unlike the settings above, this reads and writes the current mission file, so each mission
    /// keeps its own chapter, starting at 1 when unset.
    /// </summary>
    public static int ChapterIndex
    {
        get { return GetMissionData("Chapter", 1); }
        set { SaveMissionData("Chapter", value.ToString()); }
    }

    public static bool ServerBackInfo = false;

    public static bool IsShowAd = true;

    /// <summary>
    /// Seconds since the Unix epoch, set by GameManager at start-up.
    /// </summary>
    public static long ServerTime;

    /// <summary>
    /// Set together with m_BagFileName by GetMissionDatas; these two names pick the files that
    /// mission and bag saves write to.
    /// </summary>
    private static string m_MissionFileName;

    private static string m_BagFileName;

    /// <summary>
    /// Settings load first so m_SettingDic exists before any setting property or SaveSetting is
    /// used; the two tables come from the asset bundle, so the bundles must already be loaded.
    /// </summary>
    public static void Init()
    {
        InitSettingData();
        InitBagItemDic();
        InitChatsData();
        TipManager.Instance.Init("TipConfig", "Tipsword");
        SkipManager.Instance.Init("SkipConfig");
    }

    #region Mission

    /// <summary>
    /// The enum name of MissionIndex becomes the file name. An index with no defined name turns
    /// into its digits, so 42 gives files "42" and "42Bag". Both collections are replaced, which
    /// drops the previous mission's data from memory.
    /// </summary>
    public static void GetMissionDatas(int MissionIndex)
    {
        m_MissionFileName = ((MissionName)MissionIndex).ToString();
        m_BagFileName = m_MissionFileName + "Bag";
        InitBagData();
        InitMissionData();
    }

    /// <summary>
    /// Deletes only the files; m_MissionDic and m_BagData keep their contents until the next
    /// GetMissionDatas.
    /// </summary>
    public static void ClearMissionDatas(int MissionIndex)
    {
        string _FileName = ((MissionName)MissionIndex).ToString();
        string _BagFileName = _FileName + "Bag";
        FileManager.DeleteFile(_FileName);
        FileManager.DeleteFile(_BagFileName);
    }
    #endregion

    #region Bag
    public static void InitBagItemDic()
    {
        TextAsset _Asset =
       AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "BagItems");
        GameDatas _GameDatas = JsonUtility.FromJson<GameDatas>(_Asset.text);
        m_BagItemDic = new Dictionary<string, string[]>();
        for (int i = 0; i < _GameDatas.Infos.Length; i++)
        {
            // Dictionary.Add throws if two rows share the same first column.
            m_BagItemDic.Add(_GameDatas.Infos[i].Texts[0], _GameDatas.Infos[i].Texts);
        }
    }

    /// <summary>
    /// Column 1 is the sprite name, column 2 the ItemType as an integer, and column 3 an optional
    /// large sprite that is skipped when empty. An unknown name logs an error and returns null, so
    /// callers must check.
    /// </summary>
    public static ItemInfo GetItemInfo(string ItemName)
    {
        string[] _Row;
        if (m_BagItemDic.TryGetValue(ItemName, out _Row))
        {
            ItemInfo _Info = new ItemInfo(ItemName, (ItemType)int.Parse(_Row[2]));
            Debug.Log("加载道具===" + _Row[1]);
            _Info.m_Sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, _Row[1]);
            if (!string.IsNullOrEmpty(_Row[3]))
            {
                _Info.m_BigSprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, _Row[3]);
            }
            return _Info;
        }
        Debug.LogError("没有道具:" + ItemName + "的信息");
        return null;
    }
    #endregion

    #region setting
    public static void InitSettingData()
    {
        SerializationDictionary<string, string> _Save = null;
        // Any read or parse exception leaves _Save null, so an empty dictionary replaces the
        // settings and the next SaveSetting writes a file holding only that key.
        try
        {
            string _Json = FileManager.ReadFile("Setting");
            _Save = JsonUtility.FromJson<SerializationDictionary<string, string>>(_Json);
        }
        catch (Exception exception)
        {
            Debug.LogError("设置存档损坏！" + exception.ToString());
            UIRoot.Instance.ShowFloatingText("设置存档损坏！", true);
        }
        if (_Save == null)
        {
            m_SettingDic = new Dictionary<string, string>();
        }
        else
        {
            m_SettingDic = _Save.ToDictionary();
        }
    }

    public static string GetSetttingData(string Key, string defaultValue = "")
    {
        string _Item;
        if (m_SettingDic.TryGetValue(Key, out _Item))
        {
            return _Item;
        }
        return defaultValue;
    }

    /// <summary>
    /// Returns true for any non-empty stored text, whatever it says: "1", "0" and "False" all give
    /// true. The setting properties use the string overload instead.
    /// </summary>
    public static bool GetSetttingData(string Key, bool defaultValue = false)
    {
        string _Item;
        if (m_SettingDic.TryGetValue(Key, out _Item))
        {
            return !string.IsNullOrEmpty(_Item);
        }
        return defaultValue;
    }

    /// <summary>
    /// Updates or adds the key, then serialises the whole dictionary and overwrites the "Setting"
    /// file on every call.
    /// </summary>
    public static void SaveSetting(string Key, string Value)
    {
        if (m_SettingDic.ContainsKey(Key))
        {
            m_SettingDic[Key] = Value;
        }
        else
        {
            m_SettingDic.Add(Key, Value);
        }
        var _SerializationData = new SerializationDictionary<string, string>(m_SettingDic);
        string _Json = JsonUtility.ToJson(_SerializationData);
        FileManager.WriteFile("Setting", _Json);
    }
    #endregion

    #region Chat
    public static void InitChatsData()
    {
        m_ChatParagraphDic = new Dictionary<string, string[]>();
        TextAsset _Asset =AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "Chats");
        GameDatas _GameDatas = JsonUtility.FromJson<GameDatas>(_Asset.text);
        for (int i = 0; i < _GameDatas.Infos.Length; i++)
        {
            // Column 1 is split on ';', so "a;b;c" becomes three paragraphs; Add throws on a
            // repeated id.
            m_ChatParagraphDic.Add(_GameDatas.Infos[i].Texts[0], _GameDatas.Infos[i].Texts[1].Split(';'));
        }
    }

    public static void InitChatsManData(Dictionary<string,int> Data)
    {
        // Keeps the caller's dictionary itself, not a copy.
        m_ChatManDic = Data;
    }
    #endregion

    #region Bag
    /// <summary>
    /// Reads the file named by m_BagFileName, so GetMissionDatas must set it first; on failure the
    /// bag starts empty, the same way settings do.
    /// </summary>
    public static void InitBagData()
    {
        SerializationList<string> _Save = null;
        try
        {
            string _Json = FileManager.ReadFile(m_BagFileName);
            _Save = JsonUtility.FromJson<SerializationList<string>>(_Json);
        }
        catch (Exception exception)
        {
            Debug.LogError("道具存档信息损坏！" + exception.ToString());
            UIRoot.Instance.ShowFloatingText("道具存档信息损坏！", true);
        }
        if (_Save == null)
        {
            m_BagData = new List<string>();
        }
        else
        {
            m_BagData = _Save.ToList();
        }
    }

    public static void SaveGetBagData(string Key)
    {
        // List.Add keeps duplicates, so picking up the same key twice stores it twice.
        m_BagData.Add(Key);
        var _SerializationData = new SerializationList<string>(m_BagData);
        string _Json = JsonUtility.ToJson(_SerializationData);
        FileManager.WriteFile(m_BagFileName, _Json);
    }

    public static void SaveUseBagData(string Key)
    {
        // List.Remove drops only the first match, so ["k","k"] becomes ["k"]. A key that isn't
        // there changes nothing, but the file is still rewritten.
        m_BagData.Remove(Key);
        var _SerializationData = new SerializationList<string>(m_BagData);
        string _Json = JsonUtility.ToJson(_SerializationData);
        FileManager.WriteFile(m_BagFileName, _Json);
    }
    #endregion

    #region Datas
    public static void InitMissionData()
    {
        SerializationDictionary<string, string> _Save = null;
        try
        {
            string _Json = FileManager.ReadFile(m_MissionFileName);
            _Save = JsonUtility.FromJson<SerializationDictionary<string, string>>(_Json);
        }
        catch (Exception exception)
        {
            Debug.LogError("关卡存档损坏！" + exception.ToString());
            UIRoot.Instance.ShowFloatingText("关卡存档损坏！", true);
        }
        if (_Save == null)
        {
            m_MissionDic = new Dictionary<string, string>();
        }
        else
        {
            m_MissionDic = _Save.ToDictionary();
        }
    }

    /// <summary>
    /// Integer literals pick this overload, as with ChapterIndex's default 1; a stored value like
    /// "2.5" makes int.Parse throw.
    /// </summary>
    public static int GetMissionData(string Key, int defaultValue = 0)
    {
        string _Item;
        if (m_MissionDic.TryGetValue(Key, out _Item))
        {
            return int.Parse(_Item);
        }
        return defaultValue;
    }

    /// <summary>
    /// Picked when the default is a float such as 0f; float.Parse follows the current culture.
    /// </summary>
    public static float GetMissionData(string Key, float defaultValue = 0)
    {
        string _Item;
        if (m_MissionDic.TryGetValue(Key, out _Item))
        {
            return float.Parse(_Item);
        }
        return defaultValue;
    }

    /// <summary>
    /// Same update-or-add and full rewrite as SaveSetting, but into the current mission file.
    /// </summary>
    public static void SaveMissionData(string Key, string value)
    {
        if (m_MissionDic.ContainsKey(Key))
        {
            m_MissionDic[Key] = value;
        }
        else
        {
            m_MissionDic.Add(Key, value);
        }
        var _SerializationData = new SerializationDictionary<string, string>(m_MissionDic);
        string _Json = JsonUtility.ToJson(_SerializationData);
        FileManager.WriteFile(m_MissionFileName, _Json);
    }

    /// <summary>
    /// 01操作存档
    /// </summary>
    public static bool GetOpreationData(string Key)
    {
        string _Item;
        if (m_MissionDic.TryGetValue(Key, out _Item))
        {
            // Only the exact text "1" counts as set; a missing key or any other value gives false.
            if (_Item == "1")
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Marks the key by storing "1", the only value GetOpreationData treats as true.
    /// </summary>
    public static void SaveOperationData(string Key)
    {
        if (m_MissionDic.ContainsKey(Key))
        {
            m_MissionDic[Key] = "1";
        }
        else
        {
            m_MissionDic.Add(Key, "1");
        }
        var _SerializationData = new SerializationDictionary<string, string>(m_MissionDic);
        string _Json = JsonUtility.ToJson(_SerializationData);
        FileManager.WriteFile(m_MissionFileName, _Json);
    }

    #endregion
}

/// <summary>
/// JsonUtility can't serialise a bare List as the root object, so the list is wrapped in a field;
/// ToList returns that same list instance.
/// </summary>
[Serializable]
public class SerializationList<T>
{
    [SerializeField]
    List<T> target;

    public List<T> ToList()
    { return target; }

    public SerializationList(List<T> target)
    {
        this.target = target;
    }
}

/// <summary>
/// JsonUtility can't serialise a Dictionary, so the callbacks copy it to and from two parallel
/// lists of keys and values.
/// </summary>
[Serializable]
public class SerializationDictionary<TKey, TValue> : ISerializationCallbackReceiver
{
    [SerializeField]
    public List<TKey> keys;
    [SerializeField]
    public List<TValue> values;

    Dictionary<TKey, TValue> target;

    public Dictionary<TKey, TValue> ToDictionary()
    { return target; }

    public SerializationDictionary(Dictionary<TKey, TValue> target)
    {
        this.target = target;
    }

    public void OnBeforeSerialize()
    {
        //在预备序列化时

        //将Dictionary的键和值装入其中
        keys = new List<TKey>(target.Keys);
        // Keys and Values of one dictionary enumerate in matching order, so index i in both lists
        // forms one pair.
        values = new List<TValue>(target.Values);
    }

    public void OnAfterDeserialize()
    {
        // 后备序列化的时候
        var count = Math.Min(keys.Count, values.Count);
        // 找到长度为小的那一方的长度
        target = new Dictionary<TKey, TValue>(count);
        // With 3 keys and 2 values, count is 2 and the unmatched key is dropped; a repeated key in
        // the file makes Add throw.
        for (var i = 0; i < count; ++i)
        {// 在Dictionary中使用Add方法一次添加一个Key和一个值
            target.Add(keys[i], values[i]);
        }
    }
}
/// <summary>
/// Matches table JSON shaped as an object with an Infos array, where each entry holds a Texts array
/// of column strings.
/// </summary>
[Serializable]
public class GameDatas
{
    public GameData[] Infos;
}
[Serializable]
public class GameData
{
    public string[] Texts;
}

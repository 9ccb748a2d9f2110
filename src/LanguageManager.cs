/*
 * Holds the text for the chosen language in one id-to-text dictionary built from two tables in the
 * gamedatas bundle. The Language setting is used directly as the column index of each row, so Init
 * must settle it before GetLanguageInfo loads. Loading the chat table also hands GameDataManager
 * an id-to-integer map taken from column 8.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 语言切换管理器
/// </summary>
public class LanguageManager
{
    #region 单例
    private static LanguageManager m_Instance;
    public static LanguageManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new LanguageManager();
            }
            return m_Instance;
        }
    }
    #endregion

    private Dictionary<string, string> m_TextDic = new Dictionary<string, string>();
    private Dictionary<string, string> m_SpriteDic = new Dictionary<string, string>();

    public void Init()
    {
        // -1 means never chosen; the system language is stored once, so later launches keep the
        // saved choice.
        if (GameDataManager.Language == -1)
        {
            GameDataManager.Language = GetNowLanguage();
        }
        GetLanguageInfo();
    }

    /// <summary>
    /// Clears both dictionaries first, so it can be called again after Language changes to rebuild
    /// every text.
    /// </summary>
    public void GetLanguageInfo()
    {
        m_SpriteDic.Clear();
        m_TextDic.Clear();
        TextAsset _Asset =
                AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "LanguageText");
        GameDatas _GameDatas = JsonUtility.FromJson<GameDatas>(_Asset.text);
        for (int i = 0; i < _GameDatas.Infos.Length; i++)
        {
            m_TextDic.Add(_GameDatas.Infos[i].Texts[0],
                _GameDatas.Infos[i].Texts[GameDataManager.Language]);
        }

        TextAsset _ChatAsset =
               AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "ChatTexts");
        GameDatas _ChatDatas = JsonUtility.FromJson<GameDatas>(_ChatAsset.text);
        Dictionary<string, int> ManDic = new Dictionary<string, int>();
        for (int i = 0; i < _ChatDatas.Infos.Length; i++)
        {
            // Chat ids share m_TextDic with the LanguageText ids, so an id present in both tables
            // makes Add throw.
            m_TextDic.Add(_ChatDatas.Infos[i].Texts[0],
                _ChatDatas.Infos[i].Texts[GameDataManager.Language]);
            ManDic.Add(_ChatDatas.Infos[i].Texts[0],
                int.Parse(_ChatDatas.Infos[i].Texts[8]));
        }
        GameDataManager.InitChatsManData(ManDic);
    }

    public string GetText(string id)
    {
        string _Str = string.Empty;
        // TryGetValue sets _Str to null on a miss, so an unknown id logs an error and returns
        // null, not an empty string.
        if (!m_TextDic.TryGetValue(id, out _Str))
        {
            Debug.LogError(string.Format("ID = {0} Language Not Found", id));
        }
        return _Str;
    }

    public Sprite GetSpriteText(string id)
    {
        string _Path = null;
        if (!m_SpriteDic.TryGetValue(id, out _Path))
        {
            Debug.LogError(string.Format("ID = {0} Language Not Found", id));
        }
        return AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, _Path);
    }

    /// <summary>
    /// The returned number is the column index GetLanguageInfo reads. English and every language
    /// not listed fall through to the English value.
    /// </summary>
    public int GetNowLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return (int)LanaguageType.Chinese;
            case SystemLanguage.English:
            default:
                return (int)LanaguageType.English;
            case SystemLanguage.German:
                return 3;
            case SystemLanguage.Russian:
                return 4;
            case SystemLanguage.French:
                return 5;
            case SystemLanguage.Japanese:
                return (int)LanaguageType.Japanese;
            case SystemLanguage.Korean:
                return 7;
        }
    }
}

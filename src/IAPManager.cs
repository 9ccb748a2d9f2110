/*
 * Purchase manager created under "EVVANOR". Init loads saved key-value settings from the file
 * "IAPSetting" and the item table from the Resources asset "IAPConfig", then starts the
 * NorvarioIAP SDK. BuyProduct stores the caller's callback, looks up the item and starts an SDK
 * purchase. The SDK reply goes through BuyResult to that callback, to OnExtraGameData when none is
 * set, or onto a static stack. A coroutine started in Start polls every three seconds and replays
 * stacked IDs through OnExtraGameData. The settings dictionary is static and shared by all
 * callers.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;


/// <summary>
/// 内购管理器
/// </summary>
public class IAPManager : MonoBehaviour
{
    /// <summary>
    /// 是否已初始化
    /// </summary>
    public bool m_Inited = false;

    /// <summary>
    /// When true, every purchase sends the price "0.01" instead of CN_Price.
    /// </summary>
    public bool m_IapTest = false; // 是否测试库房

    /// <summary>
    /// 购买流程是否已经启动，用于防止短时间内点击多次购买按钮
    /// </summary>
    internal bool m_IsPurchasing = false;


    /// <summary>
    /// Reads through Instance, so it throws NullReferenceException before Create has succeeded.
    /// </summary>
    public static IAPTYPE IAPtype => Instance.m_IAPtype;


    public System.Action<bool, IAPResult> _extraGameData;

    /// <summary>
    /// 补单回调
    /// </summary>
    public System.Action<bool, IAPResult> OnExtraGameData
    {
        get => _extraGameData;
        // Only the first non-null assignment is kept; later ones are logged and ignored, and
        // assigning null while unset leaves it unset.
        set
        {
            if (_extraGameData == null)
            {
                _extraGameData = value;
            }
            else
            {
                UnityEngine.Debug.Log("已经设置过 OnExtraGameData");
            }
        }
    }
    /// <summary>
    /// Overwritten by each public BuyProduct call.
    /// </summary>
    public System.Action<bool, IAPResult> OnPaySuccess;
    /// <summary>
    /// 内购配置
    /// </summary>
    private IAPConfig IAP_Config;

    /// <summary>
    /// 购买物品标记 ID
    /// </summary>
    private int BuyID;

    /// <summary>
    /// 本地存档
    /// </summary>
    private static Dictionary<string, string> m_IAPSettingDic { get; set; }


    public static IAPManager Instance { get; private set; }
    public static void Create()
    {
        GameObject root = GameObject.Find("EVVANOR");
        if (root != null)
        {
            GameObject m_IAPMgr = new GameObject("IAPManager");
            m_IAPMgr.transform.parent = root.transform;
            Instance = m_IAPMgr.AddComponent<IAPManager>();
            Instance.Init();
            return;
        }
        Debug.LogWarning("====== new IAPManager error! =========");
    }


    void Init()
    {
        Dictionary<string, string> dic = null;

        try
        {
            // Any exception from reading or parsing is logged, and the null check below then falls
            // back to an empty dictionary.
            dic = JsonConvert.DeserializeObject<Dictionary<string, string>>
          (
              FileUtils.ReadFile(@"IAPSetting")  //IAPSetting
          );
        }
        catch (Exception e)
        {
            Debug.LogError("存档损坏！" + e.ToString());
        }


        if (dic == null)
        {
            m_IAPSettingDic = new Dictionary<string, string>();
        }
        else
        {
            m_IAPSettingDic = dic;
        }


        bool bInit = true;
        // The config is loaded only when not cached, so a later Init reuses it.
        if (IAP_Config == null)
        {
            TextAsset Data = Resources.Load<TextAsset>(@"IAPConfig");

            if (Data == null)
            {
                Debug.LogWarning("===========Resources 下没有内购配置文件!跳过内购初始化===================");
                // The SDK is not started, so m_Inited stays false and every purchase attempt calls
                // ReInit.
                bInit = false;
            }
            else
            {
                IAP_Config = JsonUtility.FromJson<IAPConfig>(Data.text);
                if (IAP_Config == null)
                {
                    Debug.LogError("=============[ 内购 ] 配置文件错误!=================");
                    bInit = true;
                    return;
                }
                else
                {
                    Debug.LogWarning("=============[ 内购 ] 配置初始成功=================");
                }
            }
        }




        // None until InitIAPSdk sets NorvarioIAP; the field initializer Free applies only before
        // Init.
        m_IAPtype = IAPTYPE.None;

        if (bInit)
        {
            InitIAPSdk();
        }

    }


    void InitIAPSdk()
    {
        NorvarioIAP.init("AdConst.APP_ID", "AdConst.APPV_KEY", "AdConst.PLATP_KEY", "");
        m_IAPtype = IAPTYPE.NorvarioIAP;
        m_Inited = true;


        // InstallTime is written only when absent or empty, so the first recorded timestamp
        // persists.
        if (string.IsNullOrEmpty(GetIAPSetttingData("InstallTime")))
        {
            var t = EVVANOR.Tools.GetNowTimeStamp();
            SaveIAPSetting("InstallTime", t.ToString());
        }
    }

    private IAPTYPE m_IAPtype = IAPTYPE.Free;



    /// <summary>
    /// Without a config this reruns the full Init; otherwise it goes straight to SDK
    /// initialization.
    /// </summary>
    void ReInit()
    {
        if (IAP_Config == null)
        {
            Init();
            return;
        }


        // 直接默认初始化成功
        InitIAPSdk();
    }





    void Start()
    {
        StartCoroutine(TimeDown());
    }

    /// <summary>
    /// Static and LIFO: IDs whose results found no callback, replayed newest first.
    /// </summary>
    static Stack<int> buyResultStack = new Stack<int>();

    /// <summary>
    /// 购买商品,根据ID
    /// </summary>
    /// <param name="ID">物品ID</param>
    public void BuyProduct(int ID, Action<bool, IAPResult> paySuccess)
    {

        // Before initialization the purchase is dropped: the callback is neither stored nor
        // invoked, and only ReInit runs.
        if (!m_Inited)
        {
            Debug.Log("内购还未初始化!");
            ReInit();
            return;
        }
        OnPaySuccess = paySuccess;

        BuyID = ID;
        BuyProduct(ID);

    }

    void BuyProduct(int ID)
    {
        // For an unknown ID nothing happens and the callback is never invoked.
        IAPItem item = IAP_Config.GetIAPItemByID(ID);
        if (item != null)
        {
            m_IsPurchasing = true;
            // Both the first two SDK arguments are item.ID as text, for example "3" and "3".
            int productId = item.ID;
            string sPrice = m_IapTest ? "0.01" : item.CN_Price.ToString();
            // Each purchase's answer goes to the callback it was bought with, even when another
            // purchase has started since.
            Action<bool, IAPResult> t_OnPaySuccess = OnPaySuccess;
            NorvarioIAP.Instance.BuyProduct(productId.ToString(), item.ID.ToString(), sPrice, item.CN_Describe, (bool isSuss, string pid) => { OnPaySuccess = t_OnPaySuccess; BuyResult(isSuss, item.ID); });
        }

    }


    /// <summary>
    /// Builds the result from the item's CN_BuyNum and zeroes it on failure. For example, with
    /// CN_BuyNum 100, a failed purchase yields (false, ID, 0).
    /// </summary>
    void BuyResult(bool IsSucc, int ID)
    {
        m_IsPurchasing = false;
        IAPItem item = IAP_Config.GetIAPItemByID(ID);

        if (OnPaySuccess != null)
        {
            IAPResult iresult = new IAPResult().Create(item);
            if (!IsSucc)
            {
                iresult.BuyNum = 0;
            }
           
            OnPaySuccess(IsSucc, iresult);

        }
        else
        {
            Debug.LogError("OnPaySuccess is  NULL");

            // Fallback order: OnExtraGameData if set, otherwise the ID is pushed for TimeDown to
            // replay.
            if (OnExtraGameData != null)
            {
                IAPResult iresult = new IAPResult().Create(item);
                if (!IsSucc)
                {
                    iresult.BuyNum = 0;
                }
              
                OnExtraGameData.Invoke(IsSucc, iresult);
            }
            else
            {
                /// 有可能还没创建
                buyResultStack.Push(item.ID);
            }

        }
    }

    /// <summary>
    /// 恢复交易
    /// </summary>
    public void RestoreTransaction(System.Action<bool> restoreCall = null)
    {
        m_IsPurchasing = true;

    }




    /// <summary>
    /// Each tick pops at most one ID, and only once initialized with OnExtraGameData set, so three
    /// stacked IDs take at least nine seconds.
    /// </summary>
    IEnumerator TimeDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(3.0f);
            if (m_Inited)
            {
                if (buyResultStack.Count > 0)
                {
                    /// 补单
                    if (OnExtraGameData != null)
                    {
                        int id = buyResultStack.Pop();
                        ExtraGameData(id);
                    }
                    else
                    {
                        Debug.Log("------你还没设置 补单回调函数--OnExtraGameData-------");
                    }
                }

            }

        }






    }


    /// <summary>
    /// [gp环境]补单操作函数
    /// </summary>
    /// <param name="buyID"></param>
    void ExtraGameData(int buyID)
    {

        if (OnExtraGameData != null)
        {
            Debug.LogWarning($"----补单成功,等待前端处理!----:{buyID}");
            // Replayed orders always report success with the full CN_BuyNum.
            IAPItem item = IAP_Config.GetIAPItemByID(buyID);
            OnExtraGameData(true, new IAPResult().Create(item));
        }

    }



    /// <summary>
    ///  获得物品的价格
    /// </summary>
    public string GetProdectPrice(int ID)
    {
        // Returns "" when no config is loaded or the ID is unknown; otherwise CN_Price as integer
        // text, for example 6 becomes "6".
        string price = "";
        if (IAP_Config != null)
        {
            IAPItem item = IAP_Config.GetIAPItemByID(ID);
            if (item == null)
            {
                Debug.LogError("----------------- 获取商品价格错误!");
                price = "";
                return "";
            }
            else
            {
                price = item.CN_Price.ToString();
            }
        }

        return price;
    }
    /// <summary>
    ///  获得物品的价格
    /// </summary>
    public string GetProdectPrice2(int ID)
    {

        if (!m_Inited)
        {
            Debug.Log("----------------- 内购还未初始化-----------");
            // When not initialized, Init runs and an empty string is returned.
            Init();
            return string.Empty;
        }

        if (IAP_Config.GetIAPItemByID(ID) == null)
        {
            Debug.LogError("----------------- 获取商品价格错误!");
            return string.Empty;
        }




        return string.Empty;
    }


    /// <summary>
    /// 获得物品的数量
    /// </summary>
    public int GetBuyNumByID(int ID)
    {
        // -1 marks not found. The loop does not stop at a match, so with duplicate IDs the last
        // one wins, unlike GetIAPItemByID, which returns the first.
        int num = -1;

        foreach (var item in IAP_Config.iAPConfig)
        {
            if (item.ID == ID)
            {
                num = item.CN_BuyNum;
            }
        }

        if (num == -1)
        {
            Debug.LogError("没有对应的ID_" + ID);
        }

        return num;
    }



    /// <summary>
    /// 获得物品的配置信息
    /// </summary>
    public IAPItem GetIAPItemByID(int ID)
    {
        // Throws NullReferenceException when no config was loaded.
        return IAP_Config.GetIAPItemByID(ID);
    }


    #region 读取本地存档设置

    /// <summary>
    /// Only the stored text "1" counts as true, so "true" reads as false; a missing key returns
    /// DefaultValue. Init must have run first.
    /// </summary>
    public static bool GetIAPSettting(string Key, bool DefaultValue = false)
    {
        string data;
        if (m_IAPSettingDic.TryGetValue(Key, out data))
        {
            if (data != "1")
            {
                return false;
            }
            return true;
        }

        return DefaultValue;
    }


    public static string GetIAPSetttingData(string Key)
    {
        string data;
        if (m_IAPSettingDic.TryGetValue(Key, out data))
        {
            return data;
        }
        return string.Empty;
    }


    #endregion


    #region 设置本地存档设置

    /// <summary>
    /// Each save rewrites the whole dictionary as JSON to "IAPSetting", the same file Init reads.
    /// </summary>
    public static void SaveIAPSetting(string Key, string Value)
    {
        if (m_IAPSettingDic.ContainsKey(Key))
        {
            m_IAPSettingDic[Key] = Value;
        }
        else
        {
            m_IAPSettingDic.Add(Key, Value);
        }

        //存
        /// 序列化
        string str = JsonConvert.SerializeObject(m_IAPSettingDic);
        FileUtils.WriteFile(@"IAPSetting", str);

    }

    #endregion

}

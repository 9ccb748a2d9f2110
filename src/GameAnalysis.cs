/*
 * Reports game analytics and purchase events to TalkingData through static methods. Init starts
 * the SDK with the channel string from Tools, then sets an anonymous account keyed by the device
 * id. The stored channel later decides how purchase requests are priced and named. A purchase goes
 * through IAPBuyProduct_Analysis: it logs a charge request under a fresh order id, starts the
 * store purchase, logs a charge success under that id when the store reports success, and then
 * calls the caller's callback. Many of the other methods send one named custom event whose
 * dictionary holds either a count of 1 or the id passed in.
 */
using Norvario.SDK;
using EVVANOR;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏统计埋点
/// </summary>
public static class GameAnalysis
{
    /// <summary>
    /// Set by Init. OnChargeRequest compares it to pick the currency and item naming, so Init must
    /// run before any purchase.
    /// </summary>
    static string ChannelStr = "";

    static string m_NowBuyOrderId = null;

    static Action<bool, IAPResult> OnPaySuccess;

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        string channel = EVVANOR.Tools.GetChannelStr();
        ChannelStr = channel;
        Debug.Log("------------渠道----------" + channel);
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", channel);

        SetAccount();
    }

    public static void SetAccount()
    {
        string id = TalkingDataGA.GetDeviceId();
        TDGAAccount account = TDGAAccount.SetAccount(id);
        // The account is anonymous and keyed by device id, and the app version is recorded in the
        // game-server field.
        account.SetAccountType(AccountType.ANONYMOUS);

        account.SetGameServer(EVVANOR.Tools.GetAppVersion());

        CheckGoldNum();
    }

    /// <summary>
    /// 商品内购
    /// </summary>
    public static void IAPBuyProduct_Analysis(int ID, Action<bool, IAPResult> paySuccess)
    {
        // When the free-buy flag is set, the callback gets success at once, and neither the store
        // nor the charge events are touched.
        if (GameManager.Instance.IsBuyFree)
        {
            paySuccess?.Invoke(true, new IAPResult(ID));
            return;
        }

        // The order id is a new GUID string followed by a 10-character random string from Tools,
        // so each call logs its charge under a fresh id.
        m_NowBuyOrderId = Guid.NewGuid().ToString() + EVVANOR.Tools.RandomString(10, true);
        // Each purchase keeps its own callback and order id, so a second purchase started before
        // the first returns replaces neither.
        string t_OrderId = m_NowBuyOrderId;
        OnPaySuccess = paySuccess;
        // The charge request is logged before the store call, so it is recorded whether or not the
        // purchase later succeeds.
        OnChargeRequest(m_NowBuyOrderId, ID);
        IAPManager.Instance.BuyProduct(ID, (isSuss, iAPResult) =>
        {
            if (isSuss)
            {
                // Only a successful purchase logs the charge success, using the id captured for
                // this call.
                OnChargeSuccess(t_OrderId, ID);
            }
            if (paySuccess != null)
            {
                paySuccess(isSuss, iAPResult);
                OnPaySuccess = null;
            }
        });
    }

    public static void OnChargeRequest(string nowBuyOrderId, int ID)
    {
        // When the store is not initialised, no request is logged, but IAPBuyProduct_Analysis
        // still goes ahead with the purchase.
        if (!IAPManager.Instance.m_Inited)
        {
            Debug.Log("----内购还未初始化----");
            return;
        }

        string channel = ChannelStr;
        string str = IAPManager.Instance.GetProdectPrice2(ID);
        if (str.IsNull())
        {
            Debug.LogError($"获取价格错误--->ID:{ID}");
        }

        double d = 0;
        try
        {
            // If parsing fails, the error is logged and the amount stays 0, so the request is
            // still sent with a price of zero.
            d = double.Parse(str);
        }
        catch (Exception)
        {
            Debug.LogError($"获取价格错误2--->ID:{ID} --->{str}");
        }
        var config = IAPManager.Instance.GetIAPItemByID(ID);

        // Example: on GooglePlay, a product whose Product_ID is coin_100 is logged in USD as
        // 商品_coin_100, with its count from GetBuyNumByID, while a Product_ID without coin gets a
        // count of 0. Other channels log in CNY, name the item by CN_Describe and always take the
        // count from GetBuyNumByID.
        if (ChannelStr == "GooglePlay" || ChannelStr == "IOS")
        {
            int num = 0;
            if (config.Product_ID.Contains("coin"))
            {
                num = IAPManager.Instance.GetBuyNumByID(ID);
            }
            string itemName = "商品_" + config.Product_ID;
            TDGAVirtualCurrency.OnChargeRequest(nowBuyOrderId, itemName, d, "USD", num, channel);
        }
        else
        {
            int num = 0;
            num = IAPManager.Instance.GetBuyNumByID(ID);
            string itemName = "商品_" + config.CN_Describe;
            TDGAVirtualCurrency.OnChargeRequest(nowBuyOrderId, itemName, d, "CNY", num, channel);
        }
    }

    public static void OnChargeSuccess(string nowBuyOrderId, int ProductId)
    {
        // Closes the charge that OnChargeRequest opened under the same order id.
        TDGAVirtualCurrency.OnChargeSuccess(nowBuyOrderId);
        CheckGoldNum();
    }

    public static void CheckGoldNum()
    {
    }

    public static void ClickMoreGame(int index)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("下载页" + index, 1);
        TalkingDataGA.OnEvent("点击更多游戏去了下载页", eventData);
    }
    public static void OpenMoreGame()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("打开了更多游戏", 1);
        TalkingDataGA.OnEvent("打开了更多游戏", eventData);
    }

    public static void VideoGetGold()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("看视频得提示", 1);
        TalkingDataGA.OnEvent("看视频得金币", eventData);

        CheckGoldNum();
    }

    public static void AppraiseGetGold()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("评价送金币", 1);
        TalkingDataGA.OnEvent("评价送金币", eventData);

        CheckGoldNum();
    }

    public static void NetWorkError()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("网络异常", 1);
        TalkingDataGA.OnEvent("网络异常", eventData);
    }

    public static void ConnectError()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("连接服务器失败", 1);
        TalkingDataGA.OnEvent("连接服务器失败", eventData);
    }

    public static void ConnectOK()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("获取服务器时间正常", 1);
        TalkingDataGA.OnEvent("获取服务器时间正常", eventData);
    }

    public static void StartCloseCase(string ID)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("开始结案关卡ID", ID);
        TalkingDataGA.OnEvent("开始结案", eventData);
    }


    public static void CloseCaseFilad(string FlowID)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("结案流程FlowID", FlowID);
        TalkingDataGA.OnEvent("结案失败", eventData);

    }

    public static void StartVerify(string GuessID)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("猜想ID", GuessID);
        TalkingDataGA.OnEvent("开始验证猜想", eventData);

    }

    public static void VerifyError(Dictionary<string, object> dic)
    {
        // A null dictionary sends nothing.
        if (dic != null)
        {
            TalkingDataGA.OnEvent("猜想验证错误", dic);
        }
    }

    public static void FirstFreeGold()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("新玩家送金币", 1);
        TalkingDataGA.OnEvent("新玩家送金币", eventData);

        // Also records a virtual-currency reward of 5 under the same label.
        TDGAVirtualCurrency.OnReward(5, "新玩家送金币");

    }

    public static void SignInGet(int type, int num)
    {
        // type selects the sign-in day, counting from 0. Types 0 and 2 only send an event, type 1
        // also records a reward of num, and any other value sends nothing.
        if (type == 0)
        {
            Dictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("第一天签到获得提示", 1);
            TalkingDataGA.OnEvent("第一天签到获得提示", eventData);

        }
        else if (type == 1)
        {
            Dictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("第二天签到获得金币", 1);
            TalkingDataGA.OnEvent("第二天签到获得金币", eventData);

            TDGAVirtualCurrency.OnReward(num, "第二天签到获得金币");

        }
        else if (type == 2)
        {
            Dictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("第三天签到获得体力", 1);
            TalkingDataGA.OnEvent("第三天签到获得体力", eventData);

        }
    }

    public static void OnPurchase(string item, int itemNumber, int priceInVirtualCurrency)
    {
        TDGAItem.OnPurchase(item, itemNumber, priceInVirtualCurrency);
        CheckGoldNum();
    }
    public static void OnUse(string item, int itemNumber)
    {
        TDGAItem.OnUse(item, itemNumber);
        CheckGoldNum();

    }

    public static void SetUserLevel(int level)
    {
        // Example: with 3 stored, level 3 reports nothing, while level 4 is sent to the account
        // and stored, so reported levels only ever rise. A missing key reads as 0.
        int savedLevel = PlayerPrefs.GetInt("UserLevel", 0);
        if (level > savedLevel)
        {
            string id = TalkingDataGA.GetDeviceId();
            TDGAAccount account = TDGAAccount.SetAccount(id);
            account.SetAccountType(AccountType.ANONYMOUS);
            account.SetLevel(level);
            PlayerPrefs.SetInt("UserLevel", level);
            PlayerPrefs.Save();
        }
    }
}

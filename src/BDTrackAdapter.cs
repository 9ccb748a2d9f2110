/*
 * Static tracking entry points for init, register, login, level, quest, checkout and purchase
 * events; all of their bodies are empty. EventV3 is the only method with code: it serializes the
 * parameter dictionary to JSON with Newtonsoft.Json and lowercases the result.
 */
using System;
using System.Collections.Generic;
using EVVANOR;

public class BDTrackAdapter
{
    /// <summary>
    /// 初始化百度统计信息
    /// </summary>
    /// <param name="sAppID">百度统计id</param>
    /// <param name="sAppName"></param>
    /// <param name="isDebug"></param>
    public static void InitBDTrack(string sAppID, string sAppName, bool isDebug = false)
    {

    }

    public static void registerEvent(string method)
    {

    }

    /// <summary>
    /// 登录成功 登录方式：phone、wechat、qq、weibo、googleplay
    /// </summary>
    /// <param name="method">登录方式：phone、wechat、qq、weibo、googleplay、fb</param>
    public static void loginEventByMethod(string method)
    {

    }

    /// <summary>
    /// 更新当前level
    /// </summary>
    /// <param name="level">当前等级</param>
    public static void updateLevelEventWithLevel(int level)
    {

    }

    public static void questEventWithQuestID(string questID, string questType, string questName, int questNumer, string description)
    {

    }

    public static void checkoutEvent(string type, string contentName,
    string contentID, int contentNumber,
    int currency_amount)
    {
    }

    public static void purchaseEvent(string type, string contentName,
    string contentID, int contentNumber,
    string paymentChannel, int currency_amount)
    {
    }

    /// <summary>
    /// 自定义事件3.0
    /// </summary>
    /// <param name="sEventID">事件ID</param>
    /// <param name="param">事件携带的参数，请尽量将名称进行统一管理</param>
    public static void EventV3(string sEventID, Dictionary<string, string> param)
    {
        // Lowercasing applies to the whole JSON text, keys and values alike: {"Level":"A1"}
        // becomes {"level":"a1"}, so two parameters that differ only in case are no longer
        // distinguishable.
        string s = Newtonsoft.Json.JsonConvert.SerializeObject(param).ToLower(); //先把参数进行JSON HASH，并做小写处理，得到所需的params字符串
    }
}

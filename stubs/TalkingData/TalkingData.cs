// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, AccountType, TDGAVirtualCurrency,
// TDGAItem): every call is logged and recorded as one line "Method arg1 arg2..." in TalkingDataGA.Records.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Nothing is sent anywhere: each call only becomes a line in Records and a log entry, whereas the
/// TalkingData SDK reports these calls to its analytics service.
/// </summary>
public static class TalkingDataGA
{
    /// <summary>What analytics was given, one line a call, oldest first (for tests).</summary>
    internal static readonly List<string> Records = new List<string>();

    /// <summary>The device id this stand-in reports.</summary>
    const string DeviceId = "standin-device-id";

    public static void OnStart(string appId, string channelId)
    {
        Record("OnStart", appId, channelId);
    }

    /// <summary>
    /// Always gives the same fixed string, where the SDK gives an id for the device it runs on.
    /// </summary>
    public static string GetDeviceId()
    {
        Record("GetDeviceId");
        return DeviceId;
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Record("OnEvent", actionId, parameters);
    }

    /// <summary>Logs the call and adds its line to Records.</summary>
    internal static void Record(string method, params object[] args)
    {
        string line = args.Length == 0 ? method : method + " " + string.Join(" ", args.Select(Format));
        lock (Records) Records.Add(line);
        UnityEngine.Debug.Log("[TalkingData] " + line);
    }

    static string Format(object arg)
    {
        switch (arg)
        {
            case null: return "null";
            case Dictionary<string, object> dic:
                return "{" + string.Join(",", dic.Select(p => p.Key + "=" + Format(p.Value))) + "}";
            case double d: return d.ToString(CultureInfo.InvariantCulture);
            default: return System.Convert.ToString(arg, CultureInfo.InvariantCulture);
        }
    }
}

public enum AccountType
{
    ANONYMOUS,
}

public class TDGAAccount
{
    readonly string m_AccountId;

    TDGAAccount(string accountId)
    {
        m_AccountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Record("SetAccount", accountId);
        return new TDGAAccount(accountId);
    }

    public void SetAccountType(AccountType type)
    {
        TalkingDataGA.Record("SetAccountType", type);
    }

    public void SetGameServer(string gameServer)
    {
        TalkingDataGA.Record("SetGameServer", gameServer);
    }

    public void SetLevel(int level)
    {
        TalkingDataGA.Record("SetLevel", level);
    }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType,
        double virtualCurrencyAmount, string paymentType)
    {
        TalkingDataGA.Record("OnChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }

    public static void OnChargeSuccess(string orderId)
    {
        TalkingDataGA.Record("OnChargeSuccess", orderId);
    }

    public static void OnReward(double virtualCurrencyAmount, string reason)
    {
        TalkingDataGA.Record("OnReward", virtualCurrencyAmount, reason);
    }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        TalkingDataGA.Record("OnPurchase", item, itemNumber, priceInVirtualCurrency);
    }

    public static void OnUse(string item, int itemNumber)
    {
        TalkingDataGA.Record("OnUse", item, itemNumber);
    }
}

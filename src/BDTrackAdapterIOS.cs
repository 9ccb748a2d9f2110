using EVVANOR;

/// <summary>
/// All bodies are empty, and unlike the Android adapter, EventV3 takes a JSON string rather than a
/// dictionary.
/// </summary>
public class BDTrackAdapterIOS
{

    /// <summary>
    /// 初始化百度统计信息
    /// </summary>
    /// <param name="sAppID">百度统计id</param>
    /// <param name="sAppName"></param>
    /// <param name="isDebug"></param>
    public static void InitBDTrack(string sAppID, string sAppName, bool isDebug)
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

    public static void registerEvent(string method)
    {
    }

    /// <summary>
    /// This checkout takes virtual currency arguments that the Android adapter's checkout lacks.
    /// </summary>
    public static void checkoutEvent(string type, string contentName,
    string contentID, int contentNumber,
    bool isVirtualCurrency, string virtualCurrency,
    string currency,
    int currency_amount)
    {
    }


    /// <summary>
    /// 发送购买支付事件（当玩家需要花钱购买游戏内的东西时统计）
    /// </summary>
    /// <param name="type">type: 购买事件类型，如月卡，道具购买，限时购买等每类活动单独统一类型 order：订单，invite:邀请，gift:礼包，coupon：优惠券，VIPCard:会员充值，offer：优惠，menu：菜单</param>
    /// <param name="contentName">购买的商品名(研发侧内部采购的固定的商品名)</param>
    /// <param name="contentID">购买的商品id</param>
    /// <param name="contentNumber">购买的商品个数</param>
    /// <param name="paymentChannel">支付渠道名称 推荐使用官方支付表单  https://bce.baidu.com/doc/MobileStat/SetupSDK_Unity3d.html#purchaseevent</param>
    /// <param name="currency">币行位(比如CNY或美元)</param>
    /// <param name="currency_amount">购买的成本价格</param>
    public static void purchaseEvent(string type, string contentName,
    string contentID, int contentNumber, string paymentChannel,
    string currency,
    int currency_amount)
    {
    }

    /// <summary>
    /// 自定义事件3.0
    /// </summary>
    /// <param name="sEventID">事件ID</param>
    /// <param name="dicParamsJson">事件的params字段参数</param>
    public static void EventV3(string sEventID, string dicParamsJson)
    {

    }
}

/// <summary>
/// Every report method here has an empty body, and no event is sent.
/// </summary>
public class GDTActionTrackAdapter
{
    /// <summary>
    /// 1. 获取或安装 SDK
    //(1) 获取或安装 SDK
    //①在需要使用数据上报功能的类中 import 如下符号：
    //import com.qq.e.track.ADActionTracker;
    //②在程序入口处（通常为 Application 类的 onCreate() 或者 游戏引擎对应的入口类的 
    //onCreate()）前加入如下语句，发起 SDK 初始化：
    //ADActionTracker.init(this, your_app_id, your_app_secret_key);
    //其中 ： your_app_id 是您开发者账号的唯一标识符，your_app_secret_key 是对应 app 的一个唯一标识符。该信息可以联系 SDK 持有人获得，或者联系广点通产品经理。
    /// </summary>
    public static void initGDTAction(string appId, string secretKey, bool isDebug)
    {

    }
    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="method">注册方式：phone、wechat、qq、weibo、googleplay、apple</param>
    public static void registerEventByMethod(string method)
    {

    }

    /// <summary>
    /// 登录事件，区分登录方式
    /// </summary>
    /// <param name="method">登录方式：phone、wechat、qq、weibo、googleplay、apple</param>
    public static void loginEventByMethod(string method)
    {
    }
    /// <summary>
    /// 关联社交账号
    /// </summary>
    /// <param name="type">账号类型</param>
    public static void reportBindSocialAccountEventByMethod(string type)
    {
    }

    /// <summary>
    /// 完成任务
    /// </summary>
    /// <param name="questID">任务ID</param>
    /// <param name="type">任务类型</param>
    /// <param name="name">任务名</param>
    /// <param name="number">任务数量</param>
    /// <param name="desc">任务描述</param>
    public static void reportFinishQuestActionWithQuestID(string questID, string type, string name, int number, string desc)
    {
    }
    /// <summary>
    /// 创建角色
    /// </summary>
    /// <param name="role">角色</param>
    public static void reportCreateRoleActionWithRole(string role)
    {
    }

    /// <summary>
    /// 升级
    /// </summary>
    /// <param name="level">等级</param>
    public static void reportUpgradeLevelActionWithLevel(int level)
    {

    }
    /// <summary>
    /// 查看商品/内容页，如商品详情页，活动页
    /// </summary>
    /// <param name="type">invite：邀请，shopping：玩家购买类，order：订单类，payment：支付类，share：分享类，store：商铺类，support：客服系统类，payment：支付类，coupon：优惠券类，gift：礼包，deposit：充值，activity：活动</param>
    /// <param name="name">商品/内容名称</param>
    /// <param name="contentID">商品/服务/内容ID</param>
    public static void reportViewContentActionWithContentType(string type, string name, string contentID)
    {

    }
    /// <summary>
    /// 添加到购物车
    /// </summary>
    /// <param name="type">invite：邀请，shopping：玩家购买类，order：订单类，payment：支付类，share：分享类，store：商铺类，support：客服系统类，payment：支付类，coupon：优惠券类，gift：礼包，deposit：充值，activity：活动</param>
    /// <param name="name">商品/内容名称</param>
    /// <param name="contentID">商品/服务/内容ID</param>
    /// <param name="number">数量</param>
    public static void reportAddingToCartActionWithContentType(string type, string name, string contentID, int number)
    {
    }
    /// <summary>
    /// 支付（跟踪整个支付流程）
    /// </summary>
    /// <param name="type">type: 支付事件类型，如月卡，道具购买，限时购买等每类活动单独统一类型 product:购买，purchase:购物order：订单，invite:邀请，gift:礼包，coupon：优惠券，VIPCard:会员充值，offer：优惠，menu：菜单</param>
    /// <param name="name">name</param>
    /// <param name="contentID">contentID: 单次活动唯一性id</param>
    /// <param name="number">number：数量</param>
    /// <param name="isVirtualCurrency">参数 2.0：是否使用虚拟货币支付</param>
    /// <param name="virtualCurrencyType">参数 2.0：虚拟货币类型</param>
    /// <param name="realCurrencyType">参数 2.0：real表示真实货币类型，如CNY，USD</param>
    public static void reportCheckoutActionWithContentType(string type, string name, string contentID, int number, bool isVirtualCurrency, string virtualCurrencyType, string realCurrencyType)
    {
    }

    /// <summary>
    /// 支付成功事件类型
    /// </summary>
    /// <param name="type">购买事件类型，如月卡，道具购买，限时购买等每类活动单独统一类型 order：订单，invite:邀请，gift:礼包，coupon：优惠券，VIPCard:会员充值，offer：优惠，menu：菜单</param>
    /// <param name="name"></param>
    /// <param name="contentID"></param>
    /// <param name="number"></param>
    /// <param name="channel">渠道支付channel</param>
    /// <param name="realCurrency"> 2.0 ：real表示真实货币类型，如CNY，USD</param>
    /// <param name="amount">与货币类型对应的amount</param>
    public static void reportPurchaseActionWithContentType(string type, string name, string contentID, int number, string channel, string realCurrency, long amount)
    {
    }

    /// <summary>
    /// 添加支付方式
    /// </summary>
    /// <param name="channel">channel 支付渠道</param>
    public static void reportAddPaymentChannelActionWithChannel(string channel)
    {
    }

    /// <summary>
    /// 给应用评分
    /// </summary>
    /// <param name="rate">rate：评分</param>
    public static void reportRateActionWithRate(float rate)
    {
    }
    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="channel">channel：分享到的地方</param>
    public static void reportShareActionWithChannel(string channel)
    {
    }
}

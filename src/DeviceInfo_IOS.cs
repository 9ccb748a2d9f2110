using UnityEngine;

/// <summary>
/// Every method here has an empty body or a constant return, whatever arguments are passed.
/// </summary>
public class DeviceInfo_IOS
{

    /// <summary>
    /// 检查是否越狱,仅供IOS使用
    /// </summary>
    /// <returns><c>true</c>, if jail break was ised, <c>false</c> otherwise.</returns>
    public static bool IsJailBreak()
    {
        // Always false, so no device is ever reported as jailbroken.
        return false;
    }

    /// <summary>
    /// 检查安装来源是不是appstore
    /// </summary>
    /// <returns>The codesign.</returns>
    /// <param name="APP_ID">App I.</param>
    public static bool CheckCodesign(string APP_ID)
    {
        return false;
    }

    public static void hideLoading()
    {

    }

    public static void showLoading()
    {

    }


    public static void ShowPrivacy(string sTitle = "title", string sContent = "content", string sProtocol = "protocol1,protocol2", string sBtnText = "OK")
    {

    }

    public static void ShowPrivacyWeb(string sUrl = "")
    {
    }

    public static bool IsMessageNotificationServiceOpen()
    {
        // Always true, so callers never prompt the user to open notifications.
        return true;
    }

    /// <summary>
    /// Opens the notification.
    /// </summary>
    public static void OpenNotification()
    {

    }

    public static string GetBundleVersion_IOS()
    {
        return "";
    }

    public static string GetAppInfo()
    {
        return "";
    }

    //显示alert
    public static void P_ShowAlert(string sTitle, string sMsg, string sOneBtn, string sTwoBtn)
    {

    }

}

/*
 * Bootstraps a persistent singleton exposed through EVVANORApp.Instance. The static constructor
 * creates it, and Init then sets up delayed calls, network state, server time, the channel name,
 * the ad and purchase managers, and a play-video log listener. From Start on, two coroutines poll
 * reachability. One keeps GetServerData.HaveNetWork current every second, and the other shows a
 * quit-only alert every three seconds once StartNetWorkCheck is set. The privacy section shows a
 * consent dialog through AndroidJavaClassMgr and records agreement in PlayerPrefs so the dialog
 * appears once. Escape goes to AdManager.ExitGame, and CheckSupportASTC quits on devices without
 * ASTC support.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EVVANOR;

public class EVVANORApp : MonoBehaviour
{
    public bool m_IsInitAd = true;

    private static EVVANORApp m_Instance;

    /// <summary>
    /// Logs a warning when no instance exists but still returns it, so callers receive null in that
    /// case.
    /// </summary>
    public static EVVANORApp Instance
    {
        get
        {
            if (m_Instance == null)
            {
                Debug.LogWarning(" EVVANOR is NUll");
            }
            return m_Instance;
        }
    }


    public static string ChannelName { get; private set; }

    /// <summary>
    /// In play mode this attaches the component to a new GameObject kept across scene loads;
    /// outside play mode it constructs the component directly, with no GameObject. A UnityException
    /// is logged as a warning and not rethrown.
    /// </summary>
    static EVVANORApp()

    {
        try

        {
            if (Application.isPlaying)
            {
                //Add Component to ensure the creation of the Instance
                var singleton = new GameObject("EVVANOR");
                m_Instance = singleton.AddComponent<EVVANORApp>();
                DontDestroyOnLoad(singleton);
            }
            else
            {
                m_Instance = new EVVANORApp();
            }
        }

        catch (UnityException)

        {
            Debug.LogWarning("It looks like you have the EVVANOR on a GameObject in your scene. Please remove the script from your scene.");
        }
    }


    public Canvas m_RootCanvas;
    public bool IsSdkInit;
    /// <summary>
    /// Gates only the alert in CheckNetWork; CoroutineNetWork updates HaveNetWork whether or not
    /// this is set.
    /// </summary>
    public bool StartNetWorkCheck = false;
    /// <summary>
    /// Stays true while the no-network alert is up, so the three-second loop does not open another;
    /// it is cleared once the network returns, letting a later loss alert again.
    /// </summary>
    bool alertIsShow = false;

    /// <summary>
    /// IsSdkInit turns true only when the 0.1 s delayed action runs, so the guard holds for calls
    /// made after that. DelayCallAction.Create must come before DelayStart, which uses its
    /// Instance. The sleep timeout is set on every call, whether or not the setup block runs.
    /// </summary>
    public void Init(Canvas rootCanvas = null)
    {
        if (!IsSdkInit)
        {
            m_RootCanvas = rootCanvas;
            EVVANOR.DelayCallAction.Create();
            InitNetworkState();
            GetServerTime();
            ChannelName = EVVANOR_Channel.GetChannelName();
            AdManager.Create();
            IAPManager.Create();
            EVVANOR.DelayCallAction.Instance.DelayStart(0.1f, () =>
            {
                IsSdkInit = true;
            });

            // Registered only inside the setup block; it casts the event payload to string and
            // logs the ad name.
            EventCenter.AddEvent(this, EventCenterName.PlayVideoName, (obj) =>
            {
                string adname = (string)obj;
                Debug.LogFormat("=========================播放 {0} 广告", adname);
            });
        }

        //保持不息屏！！！！！
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// 现在隐私协议弹出中未初始化，需要现在启动隐私协议
    /// 启动bugly
    /// </summary>
    /// <param name="BuglyAppIDForAndroid"></param>
    /// <param name="BuglyAppIDForiOS"></param>
    /// <param name="isDebug"></param>
    public static void InitBugly(string BuglyAppIDForAndroid = "", string BuglyAppIDForiOS = "", bool isDebug = false)
    {
        // With isDebug set, an error is logged five seconds later through
        // DelayCallAction.Instance, which Init creates.
        BuglyAgent.ConfigDebugMode(isDebug);
        BuglyAgent.InitWithAppId(BuglyAppIDForAndroid);
        if (isDebug)
        {
            EVVANOR.DelayCallAction.Instance.DelayStart(5, () => { Debug.LogError("====Bugly Test Report===="); });
        }
    }

    private void InitNetworkState()
    {
        // Seeds HaveNetWork once during Init; after Start, CoroutineNetWork refreshes it every
        // second.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GetServerData.HaveNetWork = false;
            return;
        }

        GetServerData.HaveNetWork = true;
    }

    public static void GetServerTime()
    {
        // Requests the standard time only while NTPServerTime is zero or negative, so calls made
        // after a positive time is stored do nothing.
        if (GetServerData.NTPServerTime <= 0)
        {
            GetServerData.DataStandardTime();
        }
    }

    /// <summary>
    /// Starts the two polling loops, which run for the lifetime of this persistent object.
    /// </summary>
    private void Start()
    {
        StartCoroutine(CheckNetWork());
        StartCoroutine(CoroutineNetWork());
    }

    void Update()
    {
        // On Android the back button also arrives as Escape, so it too goes to AdManager.ExitGame.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ExitGame();
        }
    }

    void ExitGame()
    {
        AdManager.Instance.ExitGame();
    }

    IEnumerator CheckNetWork()
    {
        while (true)
        {
            // The wait comes before each check, so the first check happens three seconds after
            // Start.
            yield return new WaitForSeconds(3);

            if (Instance.StartNetWorkCheck)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    string title = "Network error";
                    string content = "Please enable network and try again, indie game development is not easy, please understand and support us!";
                    string ok = "Exit";
                    // GetNowLanguage picks the text; any language other than Chinese or Japanese
                    // keeps the English defaults.
                    if (GetNowLanguage() == (int)LanaguageType.Chinese)
                    {
                        title = "网络错误";
                        content = "请打开网络后重启游戏，独立游戏不易，广告是我们唯一的收入来源，还请支持与理解，谢谢！";
                        ok = "退出游戏";
                    }
                    else if (GetNowLanguage() == (int)LanaguageType.Japanese)
                    {
                        title = "ネットワークエラー";
                        content = "ネットを開けってゲームを再開してください、ゲームの開発をサポートしてありがとうございます。";
                        ok = "クローズ";
                    }

                    if (alertIsShow == false)
                    {
                        alertIsShow = true;
                        // The alert's only button quits the application; the cancel text is empty.
                        Tools.ShowNativeAlert(title, content, ok, "", () =>
                        {
                            Application.Quit();
                        });
                    }
                }
                else
                {
                    alertIsShow = false;
                }
            }
        }
    }


    public int GetNowLanguage()
    {
        // Example: ChineseTraditional maps to Chinese, Japanese maps to Japanese, and French falls
        // through to English.
        SystemLanguage language = Application.systemLanguage;
        switch (language)
        {
            case SystemLanguage.Chinese:
                return (int)LanaguageType.Chinese;
            case SystemLanguage.ChineseSimplified:
                return (int)LanaguageType.Chinese;
            case SystemLanguage.ChineseTraditional:
                return (int)LanaguageType.Chinese;
            case SystemLanguage.Japanese:
                return (int)LanaguageType.Japanese;
            default:
                return (int)LanaguageType.English;
        }
    }


    IEnumerator CoroutineNetWork()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            //没有网络
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                GetServerData.HaveNetWork = false;
            }
            else
            {
                GetServerData.HaveNetWork = true;
            }
        }
    }

    #region 预留回调

    /// <summary>
    /// 参数是
    /// suc&opt 取消 确定 pos 比如60 85)
    /// </summary>
    /// <returns></returns>
    public Action<string> OnAlertCallBack;

    /// <summary>
    /// Passes the string unchanged to OnAlertCallBack when a handler is set, and does nothing
    /// otherwise.
    /// </summary>
    private void AlertCallBack(string str)
    {
        if (OnAlertCallBack != null)
        {
            OnAlertCallBack(str);
        }
    }

    #endregion
    #region 隐私条约相关

    //回调
    private Action OnPrivacyCall;
    /// <summary>
    /// The callback runs before the flag is written. After this, ShowPrivacy skips the dialog and
    /// calls its callback at once.
    /// </summary>
    void PrivacyCall(string str)
    {
        Debug.Log("=====同意了隐私协议========");
        if (OnPrivacyCall != null)
        {
            OnPrivacyCall();
        }
        //写入玩家数据，只显示一次隐私协议
        PlayerPrefs.SetInt("GamePrivacyOk", 1);

    }
    /// <summary>
    /// 显示隐私条约
    /// </summary>
    /// <param name="privacyData">空 默认</param>
    /// <param name="onPrivacyCall"></param>
    /// <param name="isAllLanguage"></param>
    public void ShowPrivacy(PrivacyData privacyData, System.Action onPrivacyCall = null, bool isAllLanguage = false)
    {
        // The dialog is considered only for a Chinese or ChineseSimplified system language, or
        // when isAllLanguage is true. Otherwise the method returns without showing anything and
        // without calling onPrivacyCall.
        bool isShow = false;
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            isShow = true;
        }
        if (isAllLanguage)
        {
            isShow = true;
        }
        if (isShow)
        {
            // Consent was already given: the dialog is not shown again and the callback is called
            // at once.
            if (PlayerPrefs.GetInt("GamePrivacyOk", 0) == 1)
            {
                Debug.LogWarning("Privacy 显示过了");
                if (onPrivacyCall != null)
                {
                    onPrivacyCall();
                }
                return;
            }
            //传入参数
            if (privacyData != null)
            {
                // Kept for PrivacyCall, which runs it when agreement is reported.
                OnPrivacyCall = onPrivacyCall;
                string strUrl = "";
                // Builds "keys;values", with each list comma-joined. Example: protocols A→u1 and
                // B→u2 give "A,B;u1,u2". With null or empty Protocols the string stays empty.
                if (privacyData.Protocols != null && privacyData.Protocols.Count > 0)
                {
                    string key = "";
                    string value = "";
                    foreach (var item in privacyData.Protocols)
                    {
                        key += item.Key + ",";
                        value += item.Value + ",";
                    }
                    // Substring drops the trailing comma left by the loop; the loop has run at
                    // least once here, so the length is at least 1.
                    key = key.Substring(0, key.Length - 1); //去掉最后一个逗号
                    value = value.Substring(0, value.Length - 1); //去掉最后一个逗号
                    strUrl = key + ";" + value;
                }
                AndroidJavaClassMgr.Instance.ShowPrivacy(privacyData.Title, privacyData.Content, strUrl, privacyData.BtnText);

            }
            else //不传入参数，显示默认值
            {
                // Fills in a default Chinese title, content, button text and two protocol entries,
                // then re-enters ShowPrivacy so the non-null branch formats and shows them.
                PrivacyData defaultData = new PrivacyData();
                defaultData.Title = "欢迎使用我们的游戏";
                defaultData.Content = "点击接受并继续,即表示您确认您已经查看并接受我们的";
                defaultData.BtnText = "接受并继续";
                defaultData.Protocols = new Dictionary<string, string>()
                {
                    {"《用户协议》","http://norvario.example/terms_cn.html"},
                    {"《隐私政策》","http://norvario.example/privacy_cn.html"}
                };
                ShowPrivacy(defaultData, onPrivacyCall, false);
            }
        }



    }

    public void ShowPrivacyWeb(string Url)
    {
        AndroidJavaClassMgr.Instance.ShowPrivacyWeb(Url);
    }

    public void ShowWeb(string Url)
    {
        ShowPrivacyWeb(Url);
    }
    #endregion
    #region ASTC压缩格式检测

    /// <summary>
    /// Checks support for ASTC_RGBA_4x4. The result returns at once, and the alert, if shown, quits
    /// when its button is pressed. Only ChineseSimplified and ChineseTraditional keep the Chinese
    /// text; every other language gets English.
    /// </summary>
    public bool CheckSupportASTC()
    {
        //支持ASTC                     
        bool isSupportAsCT = SystemInfo.SupportsTextureFormat(TextureFormat.ASTC_RGBA_4x4);
        if (!isSupportAsCT)
        {
            Debug.Log("设备不支持ASTC");
            string title = "错误";
            string content = "此设备不支持ASTC贴图格式,请更换设备!";
            string ok = "退出";
            string cancel = "";

            if (Application.systemLanguage != SystemLanguage.ChineseSimplified && Application.systemLanguage != SystemLanguage.ChineseTraditional)
            {
                title = "Error";
                content = "This device does not support ASTC map format, please change the device!";
                ok = "Quit";
            }

            Tools.ShowNativeAlert(title, content, ok, cancel, () =>
            {
                Application.Quit();
            });
        }
        return isSupportAsCT;
    }

    #endregion
}

/*
 * Lazily created singleton for Android Java interop. On first access it caches UnityPlayer's
 * currentActivity, and it creates one AppUtils Java object on first use. Most methods call
 * AppUtils with that activity as their first argument. Every public method checks the platform
 * first and returns a neutral value off Android: an empty string, true for the notification check,
 * or nothing. On other platforms currentActivity stays null.
 */
using UnityEngine;
public class AndroidJavaClassMgr 
{

	private static AndroidJavaClassMgr m_Instance;

	public static AndroidJavaClassMgr Instance
	{
		get
		{
			// The first read creates the instance and runs InitAndroidClass before returning, so
			// later reads share the cached activity.
			if (null == m_Instance)
			{
				m_Instance = new AndroidJavaClassMgr();

				m_Instance.InitAndroidClass();
			}
			return m_Instance;
		}
	}

	private AndroidJavaClass unityPlayer;
	private AndroidJavaObject currentActivity;

	void InitAndroidClass()
	{
		// Off Android, unityPlayer and currentActivity stay null, so GetCurrentActivity returns
		// null there.
		if (RuntimePlatform.Android != Application.platform)
		{
			return;
		}
		// 获取当前activity  
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The activity is read once here and reused by every later call.
		currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

	}



    public AndroidJavaObject GetCurrentActivity()
    {
        return currentActivity;
    }


	public string GetPackageName()
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			return "";
		}

		string str = currentActivity.Call<string>("getPackageName");

		return str;
	}
	/// <summary>
	/// Unlike GetPackageName, which asks the activity directly, this asks AppUtils.packageName with
	/// the activity as argument.
	/// </summary>
	public string GetPackageName2()
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			return "";
		}

		string str = GetAppUtils().Call<string>("packageName", currentActivity);

		return str;
	}

	public string GetAppVer()
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			return "";
		}

		return GetAppUtils().Call<string>("appVer", currentActivity);
	}

	public string GetAppVersionCode()
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			return "";
		}
		// The Java int is turned into text by concatenation, for example 42 becomes "42".
		return GetAppUtils().Call<int>("versionCode", currentActivity) + "";
	}

	public string GetAppSha1()
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			return "";
		}

		// Returns whatever getSingInfo yields for the activity, despite the local name.
		string packageName = GetAppUtils().Call<string>("getSingInfo", currentActivity);
		return packageName;
	}


	public void ShowLoading()
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			return;
		}

	}

	public void HideLoading()
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			return;
		}

	}



	public void ShowAlert(string sTitle, string sMsg, string sOneBtn, string sTwoBtn)
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			return;
		}
		GetAppUtils().Call("ShowAlert", currentActivity, sTitle, sMsg, sOneBtn, sTwoBtn);
	}

	private AndroidJavaObject appUtils;

	/// <summary>
	/// Created on first use and then reused for every AppUtils call.
	/// </summary>
	private AndroidJavaObject GetAppUtils()
	{
		if (appUtils == null)
		{
			appUtils = new AndroidJavaObject("com.norvario.sdk.AppUtils");
		}

		return appUtils;
	}

	/// <summary>
	/// 隐私政策
	/// </summary>
	/// <param name="sTitle">标题</param>
	/// <param name="sContent">内容</param>
	/// <param name="sProtocol">协议按钮 逗号隔开</param>
	/// <param name="sBtnText">按钮文本</param>
	public void ShowPrivacy(string sTitle = "title", string sContent = "content", string sProtocol = "protocol1,protocol2", string sBtnText = "OK")
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			return;
		}
		// ShowPrivacyDialog and ShowWeb are called without the activity argument, unlike the other
		// AppUtils calls.
		GetAppUtils().Call("ShowPrivacyDialog", sTitle, sContent, sProtocol, sBtnText);
	}

	/// <summary>
	/// 隐私链接
	/// </summary>
	/// <param name="sUrl"></param>
	public void ShowPrivacyWeb(string sUrl = "")
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			return;
		}
		GetAppUtils().Call("ShowWeb", sUrl);
	}

	/// <summary>
	/// 是否开启--通知服务
	/// </summary>
	/// <returns></returns>
	public bool IsMessageNotificationServiceOpen()
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			// Off Android, notifications are reported as enabled.
			return true;
		}
		return GetAppUtils().Call<bool>("IsNotificationOpen", currentActivity);
	}

	/// <summary>
	/// 打开消息通知
	/// </summary>
	public void OpenNotification()
	{
		if (RuntimePlatform.Android != Application.platform)
		{
			return;
		}
		GetAppUtils().Call("OpenNotificationSetting", currentActivity);
	}

}

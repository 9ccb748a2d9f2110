/*
 * Creates one ad manager under the scene object "EVVANOR" and forwards banner, square,
 * interstitial, reward, full-screen and feed ad calls to a backend chosen by channel name. Each
 * forwarding method does nothing, or returns false, while no backend exists. Interstitials are
 * throttled by a countdown in Update. When the countdown passes zero it sets
 * isInterstitialWaitTimeOK and re-arms itself, and ShowInterstitialAd_WaitTime consumes that flag.
 * The EventCenter reward-close event is relayed to the static OnRewardClose. Create must run
 * before Instance is read; if "EVVANOR" is missing, Instance is not assigned.
 */
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
	/// <summary>
	/// Reload value for the countdown once it fires; SetInterstitialAdWaitTime writes it together
	/// with the countdown.
	/// </summary>
	private float waitTime = 5;

	/// <summary>
	/// Countdown in seconds, starting at 180, so the first interstitial is allowed after about
	/// three minutes of frames.
	/// </summary>
	private float interstitialAdWaitTime = 3 * 60;

	public bool m_IsRewardRing = false;

	public bool m_IsInterstitial = false;

	private bool isBannerShow;

	private bool isInterstitialWaitTimeOK;

	public static Action OnRewardClose;

	private EVVANOR.IAdManagerInterface m_IAd;

	public static AdManager Instance
	{
		get; private set;
	}



	/// <summary>
	/// Instance is assigned only when a GameObject named "EVVANOR" exists; the new object is
	/// parented under it, and Init runs right away.
	/// </summary>
	public static void Create()
	{
		GameObject root = GameObject.Find("EVVANOR");
		if (root != null)
		{
			GameObject ad = new GameObject("AdManager");
			ad.transform.parent = root.transform;
			Instance = ad.AddComponent<AdManager>();
			Instance.Init();
			return;
		}
		Debug.LogWarning("====== new AdManager error! =========");
	}

	void Init()
	{
		EVVANOR.AdRandomCtr.InitRandomConfig();
		isInterstitialWaitTimeOK = false;
		// Only the exact string "GooglePlay" selects AdGooglePlay; every other channel value falls
		// back to AdAndroid.
		if (EVVANORApp.ChannelName == "GooglePlay")
		{
			m_IAd = new EVVANOR.AdGooglePlay();
			m_IAd.Init();
		}
		else
		{
			m_IAd = new EVVANOR.AdAndroid();
			m_IAd.Init();
		}



		// Relays the event to OnRewardClose; with no subscriber the event is only logged.
		EVVANOR.EventCenter.AddEvent(this, EVVANOR.EventCenterName.RewardClose, (obj) =>
		{
			Debug.Log("==================:激励广告关闭回调!");
			if (OnRewardClose != null)
			{
				OnRewardClose();
			}
		});
	}

	public void RetryInitSdk()
	{
		if (m_IAd != null)
		{
			m_IAd.RetryInitSdk();
		}
	}

	/// <summary>
	///  设置插屏广告 等待时间时长
	/// </summary>
	/// <param name="seconds">等待时长</param>
	public void SetInterstitialAdWaitTime(float seconds = 3 * 60.0f)
	{
		// Both the current wait and every later re-arm use the given value. For example, with 60
		// the flag sets after 60 seconds and the countdown restarts at 60.
		waitTime = interstitialAdWaitTime = seconds;

	}

	void Update()
	{
		// Counting pauses while the flag is set, so the next wait only begins after
		// ShowInterstitialAd_WaitTime clears it. A non-positive countdown never counts.
		if (interstitialAdWaitTime > 0 && !isInterstitialWaitTimeOK)
		{
			interstitialAdWaitTime -= Time.deltaTime;
			if (interstitialAdWaitTime < 0)
			{
				interstitialAdWaitTime = waitTime;
				isInterstitialWaitTimeOK = true;
			}
		}
	}


	public bool IsBannerReady()
	{
		if (m_IAd == null) return false;

		return m_IAd.IsBannerReady();
	}

	public bool IsCubeReady()
	{
		if (m_IAd == null) return false;

		return m_IAd.IsCubeReady();
	}

	public bool IsInterAdOk()
	{
		if (m_IAd == null) return false;

		return m_IAd.IsInterAdOk();
	}
	/// <summary>
	/// Requires both the elapsed wait and a ready backend ad, and does not consume the flag.
	/// </summary>
	public bool IsInterAd_WaitTimeOk()
	{
		bool isOk = false;

		if (isInterstitialWaitTimeOK)
		{

			isOk = IsInterAdOk();
		}
		else
		{
			Debug.Log("=========插页剩余等待时间================ " + interstitialAdWaitTime);
		}

		return isOk;
	}


	public bool IsRewardAdOk(EVVANOR.ADTYPE adtype = EVVANOR.ADTYPE.A_Auto)
	{
		bool isOk = false;
		if (m_IAd != null)
		{
			isOk = m_IAd.IsRewardAdOk(adtype);
		}
		return isOk;
	}

	/// <summary>
	/// 显示 banner 广告
	/// </summary>
	public void ShowBannerAd()
	{
		Debug.Log("-------------------------显示 底部横条广告-------------");
		if (m_IAd != null)
		{
			m_IAd.ShowBannerAd();
		}
		// The flag records the request even when no backend exists.
		isBannerShow = true;
	}

	/// <summary>
	/// 隐藏 banner 广告
	/// </summary>
	public void HideBannerAd()
	{
		Debug.Log("-------------------------隐藏 底部横条广告-------------");
		isBannerShow = false;
		if (m_IAd != null)
		{
			m_IAd.HideBannerAd();
		}
	}

	/// <summary>
	/// 显示 中间方形 广告
	/// </summary>
	public void ShowClueAd()
	{
		Debug.Log("-------------------------显示 中间方形广告-------------");
		if (m_IAd != null)
		{
			m_IAd.ShowClueAd();
		}
	}

	/// <summary>
	/// 隐藏 中间方形 广告
	/// </summary>
	public void HideClueAd()
	{
		Debug.Log("-------------------------隐藏 中间方形广告-------------");
		if (m_IAd != null)
		{
			m_IAd.HideClueAd();
		}
	}


	/// <summary>
	/// 广告 达到等待时间
	/// </summary>
	public void ShowInterstitialAd_WaitTime()
	{
		// The flag is cleared before showing, whether or not an ad actually appears. Further calls
		// in the same period only log the remaining time.
		if (isInterstitialWaitTimeOK)
		{
			isInterstitialWaitTimeOK = false;
			ShowInterstitialAd();
		}
		else
		{
			Debug.Log("=========插页剩余等待时间================" + interstitialAdWaitTime);
		}
	}

	/// <summary>
	/// 显示插屏
	/// </summary>
	public void ShowInterstitialAd()
	{
		if (m_IAd != null)
		{
			m_IAd.ShowInterstitialAd();
		}
	}

	/// <summary>
	/// 展示激励视频广告
	/// </summary>
	public void ShowRewardAd(Action<bool> action, EVVANOR.ADTYPE adtype = EVVANOR.ADTYPE.A_Auto)
	{
		if (m_IAd != null)
		{
			m_IAd.ShowRewardAd(action, adtype);
		}
	}
	public void ShowRewardAdConfig(Action<bool> action)
	{
		if (m_IAd != null)
		{
			m_IAd.ShowRewardAdConfig(action);
		}
	}

	/// <summary>
	/// 展示激励视频广告 2
	/// </summary>
	public void ShowRewardAd2()
	{
		// Passes a null callback, so the caller receives no result.
		if (m_IAd != null)
		{
			m_IAd.ShowRewardAd(null, EVVANOR.ADTYPE.A_Auto);
		}
	}


	/// <summary>
	/// 显示全屏视频广告
	/// </summary>
	public void ShowFullScreenVideoAd()
	{
		if (m_IAd != null)
		{
			m_IAd.ShowFullScreenVideoAd();
		}
	}
	/// <summary>
	/// 全屏视频广告
	/// </summary>
	public bool IsFullScreenVideoAdReady()
	{
		if (m_IAd == null) return false;

		return m_IAd.IsFullScreenVideoAdReady();
	}


	/// <summary>
	/// 信息流广告
	/// </summary>
	public void ShowExpressFeedAd()
	{
		if (m_IAd != null)
		{
			m_IAd.ShowExpressFeedAd();
		}
	}
	/// <summary>
	/// 信息流广告
	/// </summary>
	public void HideExpressFeedAd()
	{
		if (m_IAd != null)
		{
			m_IAd.HideExpressFeedAd();
		}
	}

	/// <summary>
	/// 信息流广告
	/// </summary>
	public bool IsExpressFeedReady()
	{
		if (m_IAd == null) return false;

		return m_IAd.IsExpressFeedReady();
	}


	/// <summary>
	/// 是否能展示 插屏 广告
	/// </summary>
	public bool CanShowPause()
	{
		return true;
	}

	/// <summary>
	/// Calls both exit hooks in sequence whatever the channel.
	/// </summary>
	public void ExitGame()
	{
		// OPPO广告联盟
		OPPOAdsMgr.OnExit();
		// vivo 聚合退出广告
		VIVOAdsMgr.OnExit();
	}



	void AdLog(string str)
	{
		Debug.Log(str);
	}

}

/*
 * A store button for product m_ID. Start subscribes to gold-refresh and language notifications,
 * finds its child labels, fills the title and price, and hooks the Button to BuyProduct; OnDestroy
 * unsubscribes. Items with a TimeText label are timed offers that hide once the countdown ends or
 * the promotion was bought. Buying goes straight to GameAnalysis on Google Play or iOS and
 * otherwise after a pay-limit check; the result is passed to OnBuyCallBack, which the owner must
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Norvario.SDK;

public class StoreItem : MonoBehaviour
{
	public int m_ID;
	private Text mTitle;
	private Text mPrice;

	private Text mTimeText;
	private float m_TimeLeft;

	[HideInInspector]
	public IAPItem iapItem;

	public Action<bool,StoreItem> OnBuyCallBack;

	void Start()
	{
		NotificationCenter.Instance.addObserver(RefreshPrice,this,NotificationName.RefreshGlod);
		NotificationCenter.Instance.addObserver(RefreshLanganger, this, NotificationName.RefreshLanguage);

		if (transform.Find("TitleText") != null)
		{
			mTitle = transform.Find("TitleText").gameObject.GetComponent<Text>();
		}
		else
		{
			// Without TitleText the label comes from NumText, so one of the two children must
			// exist.
			mTitle = transform.Find("NumText").gameObject.GetComponent<Text>();
		}

		mPrice = transform.Find("MoneyText").gameObject.GetComponent<Text>();

		Transform timeTrans = transform.Find("TimeText");


		if (timeTrans != null)
		{
			mTimeText = timeTrans.gameObject.GetComponent<Text>();

			var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));
			// Seconds since the local-time Unix epoch: ticks are 100 ns, so dividing by 10,000,000
			// yields seconds.
			long now = (DateTime.Now.Ticks - startTime.Ticks) / 10000000L;

			// When no install time is saved, now is used, so the first run gets the full window:
			// 14400 - (now - now) = 14400.
			long installTime = long.Parse(GameDataManager.GetSetttingData("InstallTime", now.ToString()));

			m_TimeLeft = (14400) - (now - installTime);

			if (m_TimeLeft < 0 || GameDataManager.GetSetttingData("BuyPromotion", false))
			{
				gameObject.SetActive(false);
			}
		}

		gameObject.GetComponent<Button>().onClick.AddListener(BuyProduct);

		LanguageTitle();
		RefreshPrice(null);

		iapItem = IAPManager.Instance.GetIAPItemByID(m_ID);
	}


	void OnDestroy()
	{
		NotificationCenter.Instance.RemoveObserver(this);
	}


	private void RefreshLanganger(object obj)
	{
		LanguageTitle();
	}


	

	private void LanguageTitle()
	{
		string text = LanguageManager.Instance.GetText(StoreBtnTitle.ToString());

		int num = IAPManager.Instance.GetBuyNumByID(m_ID);


		// The [num] placeholder in the localized title is replaced by the product's buy amount.
		mTitle.text = text.Replace("[num]", num.ToString());
	}

	private const int StoreBtnTitle = 204;

	public void RefreshPrice(object obj)
	{
		if (IAPManager.IAPtype == IAPTYPE.UnityIAP) {
			mPrice.text = IAPManager.Instance.GetProdectPrice(m_ID);
		} else {
			mPrice.text = IAPManager.Instance.GetProdectPrice(m_ID)+"元";
		}
	}

	void Update()
	{
		if (mTimeText != null && gameObject.activeInHierarchy)
		{
			// Remaining seconds are the start-time budget minus seconds since app launch, e.g.
			// 14400 - 100.4 truncates to 14299; at zero or below the item hides.
			int time = (int)(m_TimeLeft - Time.realtimeSinceStartup);

			if (m_TimeLeft > 0 && time > 0)
			{
				string times = EVVANOR.Tools.FormatTime(time);

				mTimeText.text = times;
			}
			else
			{
				gameObject.SetActive(false);
			}

		}
	}

	private void BuyProduct()
	{
		SoundManager.Instance.PlayEffect (SoundName.button);
		if (EVVANOR.Tools.IsGooglePlayOrIOS()) {
			GameAnalysis.IAPBuyProduct_Analysis(m_ID, delegate (bool isSuss, IAPResult iapItem) {
				BuyResult(m_ID, isSuss, iapItem);
			});
		} else {
			int payPrice;
			int.TryParse (IAPManager.Instance.GetProdectPrice(m_ID), out payPrice);
			// The price goes in yuan (checkPayLimit turns it into fen); flag is true when the limit blocks the payment.
			TapTapLogin.checkPayLimit (payPrice, delegate(bool flag)
				{
					if (!flag) {
						GameAnalysis.IAPBuyProduct_Analysis (m_ID, delegate (bool isSuss, IAPResult iapItem) {
							BuyResult (m_ID, isSuss, iapItem);
							int price;
							int.TryParse (IAPManager.Instance.GetProdectPrice (m_ID), out price);
							TapTapLogin.paySuccess (price);
						});
					} else {
						UIRoot.Instance.ShowFloatingText ("支付受限!",true);
					}
				});
		}
	}

	void BuyResult(int ID, bool isSuss, IAPResult m_iapItem)
	{
		if (OnBuyCallBack != null)
		{
			OnBuyCallBack(isSuss, this);
		}
		else
		{
			Debug.LogError("-----------请设置 OnBuyCallBack 回调!---------------");
		}
	}
}

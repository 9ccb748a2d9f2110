/*
 * Turns in-app purchase results from IAPManager into rewards. Both restore methods install the
 * same OnExtraGameData handler, replacing any earlier one, and only BtnRestorePurchases also
 * starts a restore. UpdateData branches on BuyNum: a negative value logs an error, zero shows a
 * floating text, and a positive value opens the reward window with that amount and broadcasts a
 * gold refresh.
 */
using UnityEngine;
using Norvario.SDK;

public class StoreFactory
{
	public static void RestorePurchases(){
		IAPManager.Instance.OnExtraGameData = delegate(bool isSuc, IAPResult iAPResult)
		{
			if (isSuc)
			{
				UpdateData(iAPResult);
			}
		};
	}

	public static void BtnRestorePurchases()
	{
		 IAPManager.Instance.OnExtraGameData = delegate(bool isSuc, IAPResult iAPResult)
		{
			Debug.Log("------BtnRestorePurchases------:" + iAPResult.ID);
			if (isSuc)
			{
				UpdateData(iAPResult);
			}
		};
		IAPManager.Instance.RestoreTransaction(null);
	}

	public static void UpdateData(IAPResult iAPResult)
	{
		int priceInVirtualCurrency = iAPResult.BuyNum;

		Debug.Log ("===============UpdateData======================:"+ iAPResult.ID);
		int buyID = iAPResult.BuyNum;
		if (buyID < 0) {
			Debug.LogError ("------内购错误-------");
			return;
		}if (buyID == 0) {
			UIRoot.Instance.ShowFloatingText (TextID.BtnRemoveAd, true);
			return;
		}

		if (buyID > 0) {
			if (iAPResult.ID == (int)StoreID.Promotion) {
				// StoreItem reads this setting in Start and hides its timed promotion once it is
				// set.
				GameDataManager.SaveSetting ("BuyPromotion", "1");
			}
			Debug.Log ("------购买成功-------" + priceInVirtualCurrency);

			WindowManager.Instance.OpenWindow<Window_CW> (WindowName.Window_CW).ShowRewardGold (priceInVirtualCurrency);
			NotificationCenter.Instance.DoNotificationCenter (NotificationName.RefreshGlod, null);
		}
	}

}

/*
 * A window that pages through the hint images the player has unlocked for the current mission and
 * sells the next one for gold. Open derives the mission ID from the current mission, prepares tips
 * through TipManager, and ShowTyep chooses between the gallery panel, when some tips are already
 * unlocked, and a first-purchase panel. nowMisAreadyBuyTipIDs holds the unlocked tip IDs and
 * nowIndex points at the one shown. Prev and Next move nowIndex, and stepping past the end buys
 * the tip CheckBuy finds. Close resets the list and index so the next Open starts fresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using Norvario.SDK;

public class Window_AlreadyBuyTip : WindowBase
{
	public Image m_TipImage;
	public RectTransform m_TipImageConent;
	public Image m_BtnPreImage;
	public Image m_BtnNextImage;
	public Text m_PicName;
	public Text m_TitleText;
	public Image m_MaskImage;
	public GameObject m_NextBuyImage;
	public Text m_NextTipGold;
	public Text m_TotalGoldText;

	GameObject tipPanel;
	GameObject firstBuyPanel;
	public Text firstCcontentText;
	public Text m_firstBuyBtnText;
	public Text m_TipText;

	AspectRatioFitter m_AspectRatioFitter;

	//已经买过的提示图片
	List<string> nowMisAreadyBuyTipIDs = new List<string>();

	/// <summary>
	/// Position in nowMisAreadyBuyTipIDs of the tip on screen; OnBtnNextTouch may push it to Count
	/// to try a purchase and steps it back when nothing can be bought.
	/// </summary>
	int nowIndex = 0;  
	int infoCount = 0;

	Vector2 initPos;

	int m_MissionId;

	void Awake(){
		RectTransform rectTrans = (RectTransform)this.transform;
		initPos = rectTrans.anchoredPosition;
		initPos.y += 50;
		tipPanel = transform.Find ("TipsPanel").gameObject;
		firstBuyPanel = transform.Find ("FirstBuyPanel").gameObject;
		tipPanel.SetActive (false);
		firstBuyPanel.SetActive (false);
		m_AspectRatioFitter = m_TipImage.gameObject.GetComponent<AspectRatioFitter> ();
	}

	public override void Init (WindowName Name)
	{
		base.Init (Name);
	}

	public override void Close ()
	{
		base.Close ();
		// Resetting here lets the next Open rebuild the list for whatever mission is current.
		nowIndex = 0;
		infoCount = 0;
		nowMisAreadyBuyTipIDs.Clear ();
	}

	//判断当前关卡是否有购买过的提示
	private bool IsNowMissionAreadyBuyTip(){
		int num = TipManager.Instance.GetMissionAreadyBuyTips (m_MissionId).Count;
		if (num <= 0) {
			return false;
		}
		return true;
	}

	//type 0 类型显示
	//type 1 第一次购买显示
	void ShowTyep(){
		
		if (IsNowMissionAreadyBuyTip ()) {
			tipPanel.SetActive (true);
			firstBuyPanel.SetActive (false);
			EnterTip ();
		} else {
			// No unlocked tips: offer the first tip whose conditions allow buying; if there is
			// none, both panels stay hidden.
			TipsInfo tipsInfo = EnterFisrtTip ();
			if (tipsInfo == null) {
				tipPanel.SetActive (false);
				firstBuyPanel.SetActive (false);
				return;
			}
			tipPanel.SetActive (false);
			firstBuyPanel.SetActive (true);
			string content = LanguageManager.Instance.GetText ("105");
			// The [consume] placeholder in the localized text is replaced by the tip's gold price.
			content = content.Replace ("[consume]", tipsInfo.Gold.ToString ());
			firstCcontentText.text = content;
			m_firstBuyBtnText.text = tipsInfo.Gold.ToString ();
		}
	}




	void EnterTip(){

		m_NextBuyImage.SetActive (false);
		infoCount = 0; 
		nowMisAreadyBuyTipIDs.Clear ();

		nowMisAreadyBuyTipIDs = TipManager.Instance.GetMissionAreadyBuyTips (m_MissionId); 
		if (nowMisAreadyBuyTipIDs.Count > 0) {
			// With one unlocked tip it is shown, and if CheckBuy finds a tip still to buy, its
			// price appears in the purchase banner.
			if (nowMisAreadyBuyTipIDs.Count == 1) {
				m_BtnPreImage.gameObject.SetActive (false);
				m_BtnNextImage.gameObject.SetActive (true);
				ShowLastImage ();
				bool isShow = IsCheckOk (nowMisAreadyBuyTipIDs [0]);
				if (isShow) {
					TipsInfo tipsInfo = CheckBuy ();
					if (tipsInfo != null) {
						m_NextBuyImage.SetActive (true);
						m_NextTipGold.text = tipsInfo.Gold.ToString ();
					} else {
						m_BtnPreImage.gameObject.SetActive (true);
						m_BtnNextImage.gameObject.SetActive (false);
						firstBuyPanel.SetActive (false);
					}
				} else {
					TipsInfo tipsInfo = CheckBuy ();
					if (tipsInfo != null) {
						m_NextBuyImage.SetActive (true);
						m_NextTipGold.text = tipsInfo.Gold.ToString ();
					}
				}

			} else {


				m_BtnPreImage.gameObject.SetActive (false);
				int index = -1;
				// With several tips, show the first whose conditions are not all met (IsCheckOk
				// false) and remember its position.
				for (int i = 0; i < nowMisAreadyBuyTipIDs.Count; i++) {
					string id = nowMisAreadyBuyTipIDs [i];
					bool isShow = IsCheckOk (id);
					if (isShow == false) {
						ShowImageById (id);
						index = i;
						break;
					}
				}
				if (index > -1) {
					// Example: with three tips where only the third fails IsCheckOk, index is 2,
					// which equals Count - 1. The last tip is shown, Prev is on, and the next
					// purchase is offered if CheckBuy finds one.
					if (index + 1 == nowMisAreadyBuyTipIDs.Count) {
						//最后一个
						m_NextBuyImage.SetActive (false);
						TipsInfo tipsInfo = CheckBuy ();
						if (tipsInfo != null) {
							m_NextBuyImage.SetActive (true);
							m_NextTipGold.text = tipsInfo.Gold.ToString ();
							m_BtnNextImage.gameObject.SetActive (true);
						} 
						if (nowMisAreadyBuyTipIDs.Count == 1) {
							m_BtnPreImage.gameObject.SetActive (false);
						} else {
							m_BtnPreImage.gameObject.SetActive (true);
						}
						ShowLastImage ();
					} else {
						if (index == 0) {
							m_BtnPreImage.gameObject.SetActive (false);
							if (index + 1 == nowMisAreadyBuyTipIDs.Count) { 
								TipsInfo tipsInfo = CheckBuy ();
								if (tipsInfo != null) {
									m_NextBuyImage.SetActive (true);
									m_NextTipGold.text = tipsInfo.Gold.ToString ();
									m_BtnNextImage.gameObject.SetActive (true);
								} else {
									m_BtnNextImage.gameObject.SetActive (false);
									firstBuyPanel.SetActive (false);
								}
							}
						} else {
							m_BtnPreImage.gameObject.SetActive (true);
						}

						m_BtnNextImage.gameObject.SetActive (true);

					}
				} else {
					// Every tip passed IsCheckOk: show the last one and offer the next purchase,
					// or hide Next when nothing remains to buy.
					ShowLastImage ();
					m_BtnPreImage.gameObject.SetActive (true);
					TipsInfo tipsInfo = CheckBuy ();
					m_BtnNextImage.gameObject.SetActive (true);
					if (tipsInfo != null) {
						m_NextBuyImage.SetActive (true);
						m_NextTipGold.text = tipsInfo.Gold.ToString ();
						m_BtnNextImage.gameObject.SetActive (true);
					} else {
						m_BtnNextImage.gameObject.SetActive (false);
						firstBuyPanel.SetActive (false);
					}
				}
			}
			RefreshToalGold ();
		} else {
			Close ();
		} 
	}

	bool isShowLast(int index){
		if (index + 1 == nowMisAreadyBuyTipIDs.Count) {
			return true;
		}
		return false;
	}

	public override void Open ()
	{
		base.Open ();
		// The mission's numeric value plus one, e.g. 0 gives mission ID 1.
		int misIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName+1;
		m_MissionId = misIndex;
		TipManager.Instance.ShortGameTips ();
		ShowTyep ();
		m_TitleText.text = LanguageManager.Instance.GetText ("126");
		UpdateTotalGold ();
	}

	private void UpdateTotalGold()
	{
		m_TotalGoldText.text = GameDataManager.Gold.ToString ();
	}

   //显示当前已经购买的最后一张提示
	public void ShowLastImage(){
		nowIndex = nowMisAreadyBuyTipIDs.Count - 1;
		ShowImage (nowIndex);
		Color color = m_MaskImage.color;
		color.a = 100f / 255f;
		m_MaskImage.color = color;
	}

	public void NowUnlockImage(string ID){
		// Called after OnBtnNextTouch moved nowIndex to Count, so the new ID is appended and
		// shown, e.g. two tips with nowIndex 2 become three, with the new one at index 2.
		nowMisAreadyBuyTipIDs.Insert(nowIndex,ID.ToString());
		ShowImage (nowIndex);
		if (nowMisAreadyBuyTipIDs.Count > 0) {
			m_BtnPreImage.gameObject.SetActive (true);
		}
	}

	void ShowImage(int index){
		// Out-of-range indexes are ignored, which lets callers step past either end without
		// checks.
		if (nowMisAreadyBuyTipIDs.Count > 0 && index>=0 && index<nowMisAreadyBuyTipIDs.Count) {
			string idTip = nowMisAreadyBuyTipIDs [index];
			TipsInfo tipInfo = TipManager.Instance.GetTipInfoByID (idTip);
			Sprite sprite  =AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures,tipInfo.PicName);
			m_TipImage.sprite = sprite;
			// The fitter takes the sprite's width/height ratio, and the scroll content returns to
			// its origin for each new picture.
			m_AspectRatioFitter.aspectRatio = sprite.textureRect.width / sprite.textureRect.height;
			m_TipImageConent.anchoredPosition = Vector2.zero;
			m_PicName.text = tipInfo.ID;
			m_TipText.text = TipManager.Instance.GetTipWord (tipInfo.ID);
		}
	}

	void ShowImageById(string id){
		for (int i = 0; i < nowMisAreadyBuyTipIDs.Count; i++) {
			string idTip = nowMisAreadyBuyTipIDs [i];
			if (idTip.Equals (id.ToString()) ) {
				ShowImage (i);
				nowIndex = i;
				break;
			}
		}
	}

	public void OnBtnPreTouch(){
		SoundManager.Instance.PlayEffect (SoundName.button);
		nowIndex = nowIndex - 1;
		// Moving back hides the purchase banner and re-enables Next; below zero nothing is
		// redrawn, and Prev hides on reaching the first tip.
		if (nowIndex >=0 ) {
			m_BtnNextImage.gameObject.SetActive (true);
			ShowImage (nowIndex);
			if (nowIndex == 0) {
				m_BtnPreImage.gameObject.SetActive (false);
			}
			m_NextBuyImage.SetActive (false);
		}
	}

	public void OnBtnNextTouch(){
		SoundManager.Instance.PlayEffect (SoundName.button);
		nowIndex = nowIndex + 1;
      
		if (nowMisAreadyBuyTipIDs.Count > 1) {
			m_BtnPreImage.gameObject.SetActive (true);
		}
		bool isUnlcok = false;
		if (nowIndex < nowMisAreadyBuyTipIDs.Count) {
			ShowImage (nowIndex);
			isUnlcok = true;
		}
		if (isUnlcok) {
			// On the last unlocked tip, Next stays available only while CheckBuy finds another tip
			// to buy.
			if (nowIndex + 1 >= nowMisAreadyBuyTipIDs.Count) {
				TipsInfo info = CheckBuy ();
				if (info != null) {
					m_NextBuyImage.SetActive (true);
					m_NextTipGold.text = info.Gold.ToString ();
					m_BtnNextImage.gameObject.SetActive (true);
				} else {
					m_NextBuyImage.SetActive (false);
					m_BtnNextImage.gameObject.SetActive (false);
				}
			} else {
				Debug.Log ("===========OnBtnNextTouch===========1");
			}
		} else {
			//=================判断是否有需要购买
			TipsInfo info = CheckBuy ();
			// Stepping past the end means a purchase: too little gold sends the player to the
			// gold-shortage view and closes this window.
			if (info != null) {

				if (GameDataManager.Gold < info.Gold) {
					Window_CW window = Window_CW.OpenWindow ();
					window.ShowGoldNotEnough ();
					Close ();
					return;
				}
				int gold = info.Gold;
				// The price is deducted before the unlock is saved and inserted at nowIndex; then
				// the banner advertises the next purchasable tip, if any.
				GameDataManager.Gold -= gold;
				OnTipBuyAnalysis (info.ID, gold);
				SaveTipData (info.ID);
				NowUnlockImage (info.ID);
				RefreshToalGold ();
				TipsInfo nextInfo = CheckBuy ();
				if (nextInfo != null) {
					m_NextBuyImage.SetActive (true);
					m_NextTipGold.text = nextInfo.Gold.ToString ();
					m_BtnNextImage.gameObject.SetActive (true);
				} else {
					m_NextBuyImage.SetActive (false);
					m_NextTipGold.text = "";
				}
			} else { 
				// Nothing left to buy: move nowIndex back onto the last tip and disable Next.
				nowIndex = nowIndex - 1;
				m_BtnNextImage.gameObject.SetActive (false);
				firstBuyPanel.SetActive (false);
				m_BtnPreImage.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Returns the first tip of the mission, in TipManager's order, that passes IsCanBuy and is not
	/// unlocked yet; null when none qualify or the list is null.
	/// </summary>
	TipsInfo CheckBuy(){
		TipsInfo tipInfo = null;
		List<TipsInfo> tempList = TipManager.Instance.GetNowMissionAllTipsInfo (m_MissionId);
		if (tempList != null) {
			for (int i = 0; i < tempList.Count; i++) {
				bool isCanBuy = IsCanBuy (tempList [i].ID);
				bool isUnlcok = TipManager.Instance.IsUnLock (tempList [i].ID);
				if (isCanBuy && (!isUnlcok)) {
					tipInfo = tempList [i];
					break;
				}
			}
		}
		return tipInfo;
	}

	/// <summary>
	/// True only when every comma-separated condition flag is set, e.g. "a,b" with b unset gives
	/// false.
	/// </summary>
	bool IsCheckOk(string id){
		string condition = TipManager.Instance.GetTipInfoByID (id).Condition;
		string[] conditionList = condition.Split (',');
		bool isOk = true;
		for (int j = 0; j < conditionList.Length; j++) {
			if (GameDataManager.GetOpreationData (conditionList [j]) == false) {
				isOk = false;
			}
		}
		return isOk;
	}
	/// <summary>
	/// The opposite test to IsCheckOk: true when any condition element is empty or unset. "a,b"
	/// with both set gives false; an empty Condition splits into one empty element and gives true.
	/// </summary>
	bool IsCanBuy(string ID){
		bool isCanBuy = true;
		string condition = TipManager.Instance.GetTipInfoByID (ID).Condition;
		string[] conditionList = condition.Split (',');
		bool isCanBuyTip = false;
		for (int j = 0; j < conditionList.Length; j++) {
			if (string.IsNullOrEmpty (conditionList [j])  || GameDataManager.GetOpreationData (conditionList [j]) == false) { 
				isCanBuyTip = true;
				break;
			} 
		}
		if (isCanBuyTip == false) {
			isCanBuy = false;
		}
		return isCanBuy;
	}
	void SaveTipData(string ID){
		TipManager.AddUnLockTip(ID);
	}

	void RefreshToalGold()
	{
		UpdateTotalGold ();
	}

	public void Btn_GoStore(){
		SoundManager.Instance.PlayEffect (SoundName.button);
		WindowManager.Instance.OpenWindow<Window_Store> (WindowName.Window_Store);
		Close ();
	}

	public void Btn_FirstPanelClose(){
		SoundManager.Instance.PlayEffect (SoundName.button);
		Close ();
	}

	public void Btn_FirstPanelBuyTip(){
		// Only zero or negative gold is turned away here; OnBtnBuyPuzzles compares gold with the
		// tip's real price.
		if (GameDataManager.Gold < 1) {
			Window_CW window = Window_CW.OpenWindow ();
			window.ShowGoldNotEnough ();
			Close ();
			return;
		}
		OnBtnBuyPuzzles ();
	}

	/// <summary>
	/// Unlike CheckBuy, it ignores unlock state and returns the first tip passing IsCanBuy.
	/// </summary>
	TipsInfo EnterFisrtTip(){
		TipsInfo tipInfo =null;
		List<TipsInfo> tempList = TipManager.Instance.GetNowMissionAllTipsInfo (m_MissionId);
		if (tempList != null) {
			for (int i = 0; i < tempList.Count; i++) {
				bool isCanBuy = IsCanBuy (tempList [i].ID);
				if (isCanBuy) {
					tipInfo = tempList [i];
					break;
				}
			}
		}
		return tipInfo;
	}

	#region 点击事件
	void OnTipBuyAnalysis(string tipsID, int priceInVirtualCurrency)
	{
		GameAnalysis.OnPurchase ("购买提示:" + tipsID, 1, priceInVirtualCurrency);
	}
	
	/// <summary>
	/// 购买提示拼图
	/// </summary>
	public void OnBtnBuyPuzzles(){

		TipsInfo tipsInfo = EnterFisrtTip ();
		if (tipsInfo != null) {
			int goldNum = tipsInfo.Gold;

			// On success ShowTyep re-runs so the panels follow the new unlock; with too little
			// gold the shortage view opens and this window closes.
			if (GameDataManager.Gold >= goldNum) {
				
				GameDataManager.Gold -= goldNum;

				SaveTipData (tipsInfo.ID);
				OnTipBuyAnalysis (tipsInfo.ID,goldNum);
				ShowTyep ();
				RefreshToalGold ();
				return;
			} else {
				WindowManager.Instance.OpenWindow<Window_CW> (WindowName.Window_CW).ShowGoldNotEnough ();
				Close ();
				return;
			}
		}
	}
	#endregion

   public static Window_AlreadyBuyTip OpenWindow(){
		return WindowManager.Instance.OpenWindow<Window_AlreadyBuyTip> (WindowName.Window_AlreadyBuyTip);
	}

	public static Window_AlreadyBuyTip GetWindow(){
		return WindowManager.Instance.GetWindow<Window_AlreadyBuyTip> (WindowName.Window_AlreadyBuyTip);
	}
}

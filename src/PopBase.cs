/*
 * Base for popups opened and closed through the mission manager. Open brings the popup to the
 * front, activates it, saves its GameObject name as an operation flag the first time, reports an
 * analytics level for one named popup, and shows a banner. Close hides it, may show a timed
 * interstitial on Google Play or iOS, and hides the banner.
 */
using UnityEngine;

public class PopBase : MonoBehaviour {

    //被開啟時是否顯示
    public bool m_ShowFg = true;


    #region 設置子窗
    public virtual void Init(params string[] paramters) {

    }
    /// <summary>
    /// 開啟子窗
    /// </summary>
    public virtual void Btn_Open() {
        MissionManager.Instance.OpenPop(this);
    }
    /// <summary>
    /// 關閉子窗
    /// </summary>
    public virtual void Btn_Close() {
        MissionManager.Instance.ClosePop();
    }
    public virtual void Open() {
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
        //判斷是否初始開關子窗
        if (!GameDataManager.GetOpreationData(gameObject.name)) {
            GameDataManager.SaveOperationData(gameObject.name);
        }
        if (GameDataManager.LastMission == 1) {
            if (name == "Pop2TreeHouse") {
                GameAnalysis.SetUserLevel(6);
            }
        }
        AdManager.Instance.ShowBannerAd();
    }
    public virtual void Close() {
        gameObject.SetActive(false);
        if(EVVANOR.Tools.IsGooglePlayOrIOS() && AdManager.Instance.IsInterAd_WaitTimeOk())
        {
            AdManager.Instance.ShowInterstitialAd_WaitTime();
        }
        AdManager.Instance.HideBannerAd();
    }
    #endregion
}

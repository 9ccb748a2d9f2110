/*
 * Base for panels opened through the mission manager. Open activates the panel and, for certain
 * panel names in certain missions, reports a user level to analytics. Close deactivates it and, on
 * Google Play or iOS, shows an interstitial ad when the wait time allows.
 */
using UnityEngine;

public class PanelBase : MonoBehaviour {

    /// <summary>
    /// [0]: the panel opens behind a fade to black; [1]: it closes behind one.
    /// </summary>
    public bool[] m_IsDrakOpenClose = new bool[2];
    #region 設置介面

    public virtual void Btn_Open() {
        MissionManager.Instance.OpenPanel(this);
    }
    /// <summary>
    /// Empty hook; MissionBase.Init calls it on every panel.
    /// </summary>
    public virtual void Init() {

    }
    //開介面
    public virtual void Open() {
        gameObject.SetActive(true);
        //新手訓練營
        if (GameDataManager.LastMission == 0) {
            if (name == "Panel1Room2") {
                GameAnalysis.SetUserLevel(2);
            } 
            else if (name == "Panel1Room3") {
                GameAnalysis.SetUserLevel(3);
            }
        }
        //第一關
        else if (GameDataManager.LastMission == 1) {
            if (name == "Panel2Room") {
                GameAnalysis.SetUserLevel(5);
            }
        }
        //第二關
        else if (GameDataManager.LastMission == 2) {
            if (name == "Panel2") {
                GameAnalysis.SetUserLevel(8);
            }else if (name == "Panel3") {
                GameAnalysis.SetUserLevel(9);
            }
        }
        //第三關
        else if (GameDataManager.LastMission == 3) {
            if (name == "Panel3Beach") {
                GameAnalysis.SetUserLevel(11);
            }
            else if (name == "Panel3House") {
                GameAnalysis.SetUserLevel(12);
            }
        }
        //第四關
        else if (GameDataManager.LastMission == 4) {
            if (name == "Panel2") {
                GameAnalysis.SetUserLevel(14);
            }
            else if (name == "Panel3") {
                GameAnalysis.SetUserLevel(15);
            }
        }
    }
    //關介面
    public virtual void Close() {
        gameObject.SetActive(false);
        if (EVVANOR.Tools.IsGooglePlayOrIOS() && AdManager.Instance.IsInterAd_WaitTimeOk())
        {
            AdManager.Instance.ShowInterstitialAd_WaitTime();
        }
    }
    #endregion
}

/*
 * Base for a mission scene. Init stores the name, looks up the common window and initialises every
 * popup and panel. Open first replays chapter setup if the saved chapter index has moved since the
 * last run, then brings the mission to the front, activates it, refreshes the common window's
 * name, closes loading and requests a timed interstitial ad. Close deactivates it and closes all
 * panels and popups through the mission manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MissionBase : MonoBehaviour {

    public MissionName m_MissionName { get; private set; }
    public Window_Common m_Common { get; private set; }

    [HideInInspector]
    public ChapterOperationDatas[] m_OperationDatas;

    [HideInInspector]
    public ChapterLocks[] m_ChapterLocks;

    public bool m_CloseDestroy;//小遊戲刪除

    public PopBase[] m_Pops;
    public PanelBase[] m_Panels;

    /// <summary>
    /// Chapters below this index are already set up. It starts at 0, so the first InitOperation
    /// covers every chapter up to GameDataManager.ChapterIndex.
    /// </summary>
    private int m_ChapterIndex;
    public virtual void Init(MissionName Name) {
        m_MissionName = Name;
        m_Common = WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common);

        for (int i = 0; i < m_Pops.Length; i++) {
            m_Pops[i].Init();
        }
        for (int i = 0; i < m_Panels.Length; i++) {
            m_Panels[i].Init();
        }
    }

    /// <summary>
    /// 初始所有章節操作
    /// </summary>
    public virtual void InitOperation() {
        // Resumes from the last processed chapter; with m_ChapterIndex 1 and ChapterIndex 3,
        // chapters 1 and 2 are set up. m_ChapterLocks must be at least as long as the range
        // reached.
        for (int i = m_ChapterIndex; i < m_OperationDatas.Length && i < GameDataManager.ChapterIndex; i++) {
            for (int j = 0; j < m_ChapterLocks[i].m_Locks.Length; j++) {
                m_ChapterLocks[i].m_Locks[j].Init();
            }
            for (int j = 0; j < m_OperationDatas[i].m_ChapterOperationDatas.Length; j++) {
                m_OperationDatas[i].m_ChapterOperationDatas[j].Init();
            }
        }
        m_ChapterIndex = GameDataManager.ChapterIndex;
    }

    public virtual void Open() {
        if (m_ChapterIndex != GameDataManager.ChapterIndex) {
            InitOperation();
        }
        transform.SetAsLastSibling();
        gameObject.SetActive(true);

        WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common).RefreshName(this);
        UIRoot.Instance.CloseLoading(true);

        //開關關卡播放廣告
        //關卡內點選場景播放
        AdManager.Instance.ShowInterstitialAd_WaitTime();
    }
    public virtual void Close() {
        gameObject.SetActive(false);
        MissionManager.Instance.CloseAllPanel();
        MissionManager.Instance.CloseAllPop();
    }

    /// <summary>
    /// 關閉介面
    /// </summary>
    public void Btn_ClosePanel() {
        SoundManager.Instance.PlayEffect(SoundName.button);
        MissionManager.Instance.ClosePanel();
    }
    /// <summary>
    /// 切換關卡
    /// </summary>
    public void Btn_GoToMission(int Missionindex) {
        GameManager.Instance.GoTo(Missionindex);
    }
}
[System.Serializable]
public class ChapterLocks {
    public ChapterLock[] m_Locks;
}
[System.Serializable]
public class ChapterLock {
    public Image m_Trigger;
    public bool m_RayCast;
    public Color m_Color = new Color(1, 1, 1, 0);
    public void Init() {
        m_Trigger.raycastTarget = m_RayCast;
        m_Trigger.color = m_Color;
    }
}

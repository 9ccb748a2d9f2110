using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the lock pops. Whether the lock is open is the saved operation m_OpreationName: Init
/// sets the open or the closed state from it, and LockOpen saves it and switches to the open state.
/// Subclasses judge the triggers and call LockOpen.
/// </summary>
public class LockBase : PopBase {

    //解鎖後存檔的操作名稱
    public string m_OpreationName;
    //鎖上的按鈕
    public Image[] m_Triggers;

    public override void Init(params string[] paramters) {
        base.Init(paramters);
        //已解鎖 直接顯示開啟狀態
        if (GameDataManager.GetOpreationData(m_OpreationName)) {
            OpenInit();
        } else {
            CloseInit();
        }
    }

    /// <summary>
    /// Locks made of draggable parts init them before their own state, which reads them.
    /// </summary>
    protected static void InitParts(DragBase[] Parts) {
        for (int i = 0; i < Parts.Length; i++) {
            Parts[i].Init();
        }
    }

    /// <summary>
    /// Open state: the triggers no longer take clicks. Subclasses show their solved look and then
    /// call this.
    /// </summary>
    protected virtual void OpenInit() {
        if (m_Triggers == null) {
            return;
        }
        for (int i = 0; i < m_Triggers.Length; i++) {
            m_Triggers[i].raycastTarget = false;
        }
    }

    /// <summary>
    /// Closed state: the scene already shows the lock closed; subclasses reset what they entered.
    /// </summary>
    protected virtual void CloseInit() {

    }

    /// <summary>
    /// 點擊鎖上的按鈕 由子類判斷
    /// </summary>
    public virtual void Btn_TriggerClick(int index) {

    }

    /// <summary>
    /// Saves the operation at once, so an override can read the flag right after base.LockOpen,
    /// then shows the open state. The mission polls the flag; no mission method is called.
    /// </summary>
    public virtual void LockOpen() {
        //立即存檔
        GameDataManager.SaveOperationData(m_OpreationName);
        OpenInit();
    }
}

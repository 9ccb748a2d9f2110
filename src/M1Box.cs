/*
 * Box popup driven by saved operation flags. Three turnip slices from the bag go onto triggers,
 * after which the code digits appear and a skip button is offered that opens the box directly.
 * With all slices placed, trigger clicks rotate pairs of digits modulo 4 until they read m_Key.
 * Separately, three coloured stones are placed; when all are in, an all-stones flag is saved, a
 * chat starts, and the mission's next cursor shows if the door flag is set. Init restores this
 * state from the flags, and OnEnable re-offers the skip button.
 */
using UnityEngine;
using UnityEngine.UI;

public class M1Box : BagPopBase {

    public Image[] m_StoneImages;
    public Image[] m_Triggers;

    /// <summary>
    /// A trigger rotates digits only once its own slice is placed.
    /// </summary>
    private bool[] m_SetTurnip = new bool[3];
    private string m_Key = "312";
    /// <summary>
    /// Entered digits, each 0 to 3, joined into a string and compared with m_Key.
    /// </summary>
    private int[] m_MyKey = new int[3];

    private bool[] m_SetStones = new bool[3];

    public Text[] m_Texts;

    public GameObject m_CloseGo;
    public GameObject m_OpenGo;

    public string SkipID;
    Window_Bag m_Bag;

    public override void Init(params string[] paramter) {
        base.Init(paramter);
        m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // An opened box skips turnip restoration, but stones are restored in either case.
        if (GameDataManager.GetOpreationData("OpenM1Box")) {
            m_CloseGo.SetActive(false);
            m_OpenGo.SetActive(true);
        } else {
            bool result = true;
            for (int i = 0; i < m_SetTurnip.Length; i++) {
                m_SetTurnip[i] = GameDataManager.GetOpreationData("SetM1TurnipSlice" + i);
                if (m_SetTurnip[i]) {
                    m_Triggers[i].Visiable();
                    m_Triggers[i].GetComponent<Button>().transition = Selectable.Transition.ColorTint;
                }
                result &= m_SetTurnip[i];
            }
            //直接解鎖
            if (result) {
                //顯示密碼
                for (int i = 0; i < m_Texts.Length; i++) {
                    m_Texts[i].Visiable();
                }
                WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common).ShowSkip(SkipID, () => LockOpen());
            }
        }
        for (int i = 0; i < m_SetStones.Length; i++) {
            if (GameDataManager.GetOpreationData("SetM1Stone" + i)) {
                m_SetStones[i] = true;
                m_StoneImages[i].Visiable();
            }
        }
    }
    public void Btn_SetStone() {
        //拿出石頭id
        int id;
        // Only the first matching selected stone is used; with none selected nothing happens.
        if (m_Bag.IsSelect("M1StoneBlue")) {
            id = 0;
        } else if (m_Bag.IsSelect("M1StoneGreen")) {
            id = 1;
        } else if (m_Bag.IsSelect("M1StoneRed")) {
            id = 2;
        } else {
            return;
        }
        GameDataManager.SaveOperationData("SetM1Stone" + id);
        m_Bag.UseItem();
        m_StoneImages[id].Show();
        m_SetStones[id] = true;
        //若所有石頭已放置 宣告完成
        for (int i = 0; i < m_SetStones.Length; i++) {
            if (!m_SetStones[i]) {
                return;
            }
        }
        //紀錄所有石頭已放置
        GameDataManager.SaveOperationData("SetM1AllStones");
        //背包石頭已拿完可關閉大門
        if (GameDataManager.GetOpreationData("OpenM1Door")) {
            ((Mission1)MissionManager.Instance.m_MissionNow).m_NextMissionCursor.Show();
        }
        Window_Chat.ChargeStartChat("24");
    }
    /// <summary>
    /// Saves the open flag first so later Init and OnEnable calls treat the box as open; the skip
    /// button callback also reaches this method.
    /// </summary>
    public void LockOpen() {
        GameDataManager.SaveOperationData("OpenM1Box");
        m_CloseGo.SetActive(false);
        m_OpenGo.SetActive(true);
        WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common).HideSkipBtn();
        //鎖解開對話
        Window_Chat.ChargeStartChat("19");
    }
    public void Btn_TriggerClick(int index) {
        if (m_SetTurnip[index]) {
            if (index == 0) {
                // Each trigger steps two digits: 0 steps digits 0 and 1, 1 steps 0 and 2, and 2
                // steps 1 and 2. From 000, clicking trigger 0 gives 110, and then trigger 1 gives
                // 211.
                m_MyKey[0] = ++m_MyKey[0] % 4;
                m_MyKey[1] = ++m_MyKey[1] % 4;
            } else if (index == 1) {
                m_MyKey[0] = ++m_MyKey[0] % 4;
                m_MyKey[2] = ++m_MyKey[2] % 4;
            } else {
                m_MyKey[1] = ++m_MyKey[1] % 4;
                m_MyKey[2] = ++m_MyKey[2] % 4;
            }
            string result = string.Empty;
            for (int i = 0; i < m_MyKey.Length; i++) {
                result += m_MyKey[i];
                m_Texts[i].text = m_MyKey[i].ToString();
            }
            if (result == m_Key) {
                LockOpen();
            }
        } else {
            // Each placed slice saves its own flag, but the bag item is used up only when the last
            // trigger is filled.
            if (m_Bag.IsSelect("M1TurnipSlice")) {
                GameDataManager.SaveOperationData("SetM1TurnipSlice" + index);
                m_Triggers[index].Show();
                m_SetTurnip[index] = true;
                m_Triggers[index].GetComponent<Button>().transition = Selectable.Transition.ColorTint;
                //全部放置
                for (int i = 0; i < m_SetTurnip.Length; i++) {
                    if (!m_SetTurnip[i]) {
                        return;
                    }
                }
                m_Bag.UseItem();
                //顯示密碼
                for (int i = 0; i < m_Texts.Length; i++) {
                    m_Texts[i].Show();
                }
                WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common).ShowSkip(SkipID, () => LockOpen());
            } else {
                UIRoot.Instance.ShowTop("2012");
            }
        }
    }

    /// <summary>
    /// Re-offers the skip button each time the popup becomes active with all slices placed and the
    /// box still shut, because OnDisable removes it.
    /// </summary>
    private void OnEnable() {
        if (GameDataManager.GetOpreationData("OpenM1Box")) {
            return;
        }
        bool result = true;
        for (int i = 0; i < m_SetTurnip.Length; i++) {
            m_SetTurnip[i] = GameDataManager.GetOpreationData("SetM1TurnipSlice" + i);
            result &= m_SetTurnip[i];
        }
        //直接解鎖
        if (result) {
            WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common).ShowSkip(SkipID, () => LockOpen());
        }
    }
    /// <summary>
    /// Removes the skip button whenever the popup is hidden, so it is offered only while this box
    /// is visible.
    /// </summary>
    private void OnDisable() {
        WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common).HideSkipBtn();
    }
}

/*
 * Digit lock: opening shows the key digits, closing resets the entered digits to zero, and each
 * click cycles one digit and opens the lock once all digits match.
 */
using UnityEngine;
using UnityEngine.UI;
public class LockTextBase : LockBase {

    public Text[] m_Texts;
    public int[] m_Key;

    private int[] m_MyKey;
    public int m_MaxKey = 10;
    protected override void OpenInit() {
        for (int i = 0; i < m_Texts.Length; i++) {
            m_Texts[i].text = m_Key[i].ToString();
        }
        base.OpenInit();
    }

    protected override void CloseInit() {
        m_MyKey = new int[m_Key.Length];
        base.CloseInit();
    }
    public override void Btn_TriggerClick(int index) {
        // Cycles through 0 to m_MaxKey-1, so with 10 a digit at 9 wraps to 0.
        m_MyKey[index] = ++m_MyKey[index] % m_MaxKey;
        m_Texts[index].text = m_MyKey[index].ToString();
        for (int i = 0; i < m_MyKey.Length; i++) {
            if (m_MyKey[i] != m_Key[i]) {
                return;
            }
        }
        //密碼一致解鎖
        LockOpen();
    }
}

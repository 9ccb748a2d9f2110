using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Picture lock: each click turns a trigger to the next of m_Sprites, wrapping to the first, and
/// the lock opens when every trigger shows the sprite index in m_Key; m_Triggers and m_Key are
/// matched by index.
/// </summary>
public class LockSpriteBase : LockBase {

    public Sprite[] m_Sprites;
    public int[] m_Key;

    private int[] m_MyKey;

    /// <summary>
    /// Opened state shows the solution sprites on the triggers.
    /// </summary>
    protected override void OpenInit() {
        for (int i = 0; i < m_Triggers.Length && i < m_Key.Length; i++) {
            m_Triggers[i].sprite = m_Sprites[m_Key[i]];
        }
        base.OpenInit();
    }

    protected override void CloseInit() {
        // Closed state starts every trigger at the first sprite.
        m_MyKey = new int[m_Key.Length];
        if (m_Sprites.Length > 0) {
            for (int i = 0; i < m_Triggers.Length && i < m_MyKey.Length; i++) {
                m_Triggers[i].sprite = m_Sprites[0];
            }
        }
        base.CloseInit();
    }

    public override void Btn_TriggerClick(int index) {
        // Wraps the picture, e.g. with 4 sprites the fourth turns back to the first.
        m_MyKey[index] = ++m_MyKey[index] % m_Sprites.Length;
        m_Triggers[index].sprite = m_Sprites[m_MyKey[index]];
        for (int i = 0; i < m_MyKey.Length; i++) {
            if (m_MyKey[i] != m_Key[i]) {
                return;
            }
        }
        //圖案一致解鎖
        LockOpen();
    }
}

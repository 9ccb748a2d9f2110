/*
 * Puppet arrangement lock. Clicking two line slots swaps the puppets hanging on them, and each
 * down click cycles a line's length through four heights. After every change, ChargeCorrect
 * compares the slot order and heights with m_OrderKey and m_HeightKey and opens the lock on a full
 * match.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Pop5Puppet : LockBase
{
    public RectTransform[] m_LineTrans;
    public RectTransform[] m_ToyTrans;
    /// <summary>
    /// Maps slot index to puppet index, starting with puppet i on line i.
    /// </summary>
    int[] m_MyOrderKey = new int[] { 0, 1, 2, 3 };
    public int[] m_OrderKey;

    /// <summary>
    /// Height step per line, from 0 to 3, with every line starting at 3.
    /// </summary>
    int[] m_MyHeightKey = new int[] { 3, 3, 3, 3 };
    public int[] m_HeightKey;

    int m_NowSelectChacater = -1;

    public override void Btn_TriggerClick(int index)
    {
        if(m_NowSelectChacater == -1)
        {
            // The selected slot's puppet stays grey until the second click.
            m_ToyTrans[m_MyOrderKey[index]].GetComponent<Image>().color = Color.grey;
            m_NowSelectChacater = index;
        }
        else
        {
            // Swaps the two slot entries, then reparents both puppets onto their new lines.
            // Clicking the same slot twice swaps it with itself and only clears the grey.
            int puppet = m_MyOrderKey[index];
            m_MyOrderKey[index] = m_MyOrderKey[m_NowSelectChacater];
            m_MyOrderKey[m_NowSelectChacater] = puppet;

            m_ToyTrans[m_MyOrderKey[index]].SetParent(m_LineTrans[index], false);
            m_ToyTrans[m_MyOrderKey[m_NowSelectChacater]].SetParent(m_LineTrans[m_NowSelectChacater], false);

            // After the swap, this index holds the puppet selected first, the only one that was
            // greyed.
            m_ToyTrans[m_MyOrderKey[index]].GetComponent<Image>().color = Color.white;

            m_NowSelectChacater = -1;
            ChargeCorrect();
        }
    }
    public void Btn_DownClick(int index)
    {
        // Steps run 0→1→2→3→0, and the line height is step × 50; for example, step 3 gives 150,
        // and a click at 3 gives 0.
        m_MyHeightKey[index] = ++m_MyHeightKey[index] % 4;
        m_LineTrans[index].DOSizeDelta(new Vector2(2, m_MyHeightKey[index] * 50), 0.1f);
        ChargeCorrect();
    }
    void ChargeCorrect()
    {
        // The order must match before the heights are checked; any difference returns early.
        for (int i = 0; i < m_MyOrderKey.Length; i++)
        {
            if (m_OrderKey[i] != m_MyOrderKey[i])
            {
                return;
            }
        }
        for (int i = 0; i < m_MyHeightKey.Length; i++)
        {
            if (m_HeightKey[i] != m_MyHeightKey[i])
            {
                return;
            }
        }
        LockOpen();
    }

}

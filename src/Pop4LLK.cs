/*
 * Pair-matching lock. CloseInit gives each trigger the sprite chosen by its entry in m_Keys, and
 * clicks select two tiles. Equal keys hide both tiles and mark them -1; otherwise the selection
 * moves to the new tile. The lock opens when every entry has been cleared.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Pop4LLK : LockBase
{
    /// <summary>
    /// 70 entries, read by trigger index. Each value indexes m_LLKSprites, and equal values form a
    /// matching pair.
    /// </summary>
    int[] m_Keys = new int[] 
    { 
        0,4,1,2,8,12,6,3,11,9,
        10,12,5,13,4,12,1,0,2,10,
        3,11,4,0,9,6,11,13,5,7,
        8,4,0,1,2,10,7,9,11,4,
        3,6,12,5,9,11,1,10,1,13,
        4,1,12,2,6,3,0,1,12,4,
        4,13,4,11,4,9,1,0,5,9
    };

    public Sprite[] m_LLKSprites;
    /// <summary>
    /// -1 means no tile is selected.
    /// </summary>
    int m_NowSelect = -1;

    protected override void CloseInit()
    {
        base.CloseInit();
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].sprite = m_LLKSprites[m_Keys[i]];
        }
    }
    public override void Btn_TriggerClick(int index)
    {
        if (m_NowSelect == -1)
        {
            m_NowSelect = index;
            m_Triggers[index].color = Color.grey;
        }
        else
        {
            // Clicking the selected tile again deselects it.
            if (index == m_NowSelect)
            {
                m_NowSelect = -1;
                m_Triggers[index].color = Color.white;
            }
            else
            {
                if(m_Keys[m_NowSelect] == m_Keys[index])
                {
                    m_Triggers[m_NowSelect].Hide(false);
                    m_Triggers[index].Hide(false);
                    m_Keys[m_NowSelect] = m_Keys[index] = -1;
                    m_NowSelect = -1;
                    int sum = 0;
                    for (int i = 0; i < m_Keys.Length; i++)
                    {
                        sum += m_Keys[i];
                    }
                    // Uncleared entries are 0 or more, so the sum reaches -70 only when all 70
                    // entries are -1. For example, 69 cleared entries plus one 0 give -69.
                    if(sum == -70)
                    {
                        LockOpen();
                    }
                }
                else
                {
                    // A mismatch keeps the new tile selected instead of clearing both.
                    m_Triggers[m_NowSelect].color = Color.white;
                    m_Triggers[index].color = Color.grey;
                    m_NowSelect = index;
                }
            }
        }
    }

}

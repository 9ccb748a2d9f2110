/*
 * Memory lock. Using the coin draws eight random symbols, flashes them, and then lets the player
 * repeat them on the triggers. Each trigger click stores one choice; the eighth compares the whole
 * entry with the drawn values. A full match opens the lock, while any mismatch locks the triggers
 * and flashes the texts red. M4UseM4Coin is saved when the coin is used, when the lock opens, and
 * when Init finds the lock's flag already saved.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Pop4GameBox : LockBase
{
    /// <summary>
    /// Labels for trigger indices 0–7. m_Values and m_MyKey hold indices into this array.
    /// </summary>
    string[] m_Keys = new string[] { "↑", "→", "↓", "←", "Y", "B", "A", "X" };
    int[] m_Values = new int[8];
    int[] m_MyKey = new int[8];

    public Image m_CoinTrigger;
    public Text[] m_Texts;

    int m_NowIndex;

    public override void Init(params string[] itemName)
    {
        base.Init(itemName);
        // Re-saves the coin flag when the flag named by m_OpreationName is already saved.
        if (GameDataManager.GetOpreationData(m_OpreationName))
        {
            GameDataManager.SaveOperationData("M4UseM4Coin");
        }
    }
    public void Btn_SetCoin()
    {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if(Bag.IsSelect("M4Coin"))
        {
            GameDataManager.SaveOperationData("M4UseM4Coin");
            Bag.UseItem(true);
            RandomValues();
        }
    }

    public override void Btn_TriggerClick(int index)
    {
        m_MyKey[m_NowIndex] = index;

        // Clicks one to seven show their symbol in white. The eighth click shows nothing and runs
        // the check instead.
        if (m_NowIndex + 1 < m_Values.Length)
        {
            m_Texts[m_NowIndex].text = m_Keys[index];
            m_Texts[m_NowIndex].color = Color.white;
        }
        else
        {
            for (int i = 0; i < m_MyKey.Length; i++)
            {
                // The first mismatch disables every trigger and flashes the texts red. Four yoyo
                // loops of 0.1 s end back at clear.
                if (m_MyKey[i] != m_Values[i])
                {
                    for (int j = 0; j < m_Triggers.Length; j++)
                    {
                        m_Triggers[j].raycastTarget = false;
                    }
                    for (int j = 0; j < m_Texts.Length; j++)
                    {
                        m_Texts[j].color = Color.clear;
                        m_Texts[j].DOColor(Color.red, 0.1F).SetLoops(4, LoopType.Yoyo);
                    }
                    return;
                }
            }
            LockOpen();
        }
        m_NowIndex++;
    }

    public override void LockOpen()
    {
        base.LockOpen();
        GameDataManager.SaveOperationData("M4UseM4Coin");
    }

    void RandomValues()
    {
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].raycastTarget = false;
        }
        for (int i = 0; i < m_Values.Length; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so each value is 0–7, a
            // valid index into m_Keys.
            m_Values[i] = Random.Range(0, 8);
            m_Texts[i].text = m_Keys[m_Values[i]];
        }
        m_NowIndex = 0;
        // Seven yoyo loops of 0.5 s fade each black text out and in. Because the loop count is
        // odd, the texts end faded out after 3.5 s, hiding the sequence.
        for (int i = 1; i < m_Texts.Length; i++)
        {
            m_Texts[i].color = Color.black;
            m_Texts[i].DOFade(0, 0.5F).SetEase(Ease.Linear).SetLoops(7, LoopType.Yoyo);
        }
        m_Texts[0].color = Color.black;
        // Only the first text's tween carries the callback. All texts share the same timing, so
        // the triggers unlock when the flashing ends.
        m_Texts[0].DOFade(0, 0.5F).SetEase(Ease.Linear).SetLoops(7, LoopType.Yoyo).OnComplete(() =>
        {
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                m_Triggers[i].raycastTarget = true;
            }
        });
    }
}

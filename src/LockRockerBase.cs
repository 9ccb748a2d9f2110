using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Rocker lock: every one-cell move of a rocker adds the cell key it lands on; after m_Key.Length
/// moves the sequence is judged. A match opens the lock once the last move has settled; a mismatch
/// puts every rocker back to its start once the last move has settled, and the input starts over.
/// </summary>
public class LockRockerBase : LockBase
{
    public RockerPart[] m_Rockers;
    //正確的移動順序 (格子key)
    public int[] m_Key;

    private List<int> m_MyKey = new List<int>();

    public override void Init(params string[] paramters)
    {
        // Rockers record their start cell first, so the open or closed state can use them.
        InitParts(m_Rockers);
        base.Init(paramters);
    }

    /// <summary>
    /// Opened state: the rockers no longer take drags.
    /// </summary>
    protected override void OpenInit()
    {
        base.OpenInit();
        for (int i = 0; i < m_Rockers.Length; i++)
        {
            m_Rockers[i].m_Trigger.raycastTarget = false;
        }
    }

    protected override void CloseInit()
    {
        base.CloseInit();
        m_MyKey.Clear();
    }

    /// <summary>
    /// Called by a rocker after each move with the key of its new cell and its settle tween.
    /// Replacing the tween's OnComplete drops the rocker's own callback that re-enables its drag:
    /// an opened lock keeps the rockers still, and ResetRocker re-enables them itself.
    /// </summary>
    public void AddMyKey(int key, Tweener moveTween)
    {
        if (GameDataManager.GetOpreationData(m_OpreationName))
        {
            return;
        }
        m_MyKey.Add(key);
        if (m_MyKey.Count < m_Key.Length)
        {
            return;
        }
        bool correct = true;
        for (int i = 0; i < m_Key.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {
                correct = false;
                break;
            }
        }
        m_MyKey.Clear();
        if (correct)
        {
            //順序正確 移動完成後解鎖
            moveTween.OnComplete(() => LockOpen());
        }
        else
        {
            //順序錯誤 移動完成後重置轉盤
            moveTween.OnComplete(() =>
            {
                for (int i = 0; i < m_Rockers.Length; i++)
                {
                    m_Rockers[i].ResetRocker();
                }
            });
        }
    }
}

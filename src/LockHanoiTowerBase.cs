using UnityEngine;

/// <summary>
/// Tower lock: discs (HanoiTowerPart, m_Key = size) sit in the columns m_Cols, each column a layout
/// whose first child is drawn on top. Only the top disc of a column can be dragged; a drop goes to
/// the nearest column when that column is empty or its top disc is larger, otherwise the layout
/// puts it back. All discs on the last column open the lock.
/// </summary>
public class LockHanoiTowerBase : LockBase
{
    public RectTransform[] m_Cols;
    public HanoiTowerPart[] m_Parts;

    public override void Init(params string[] paramters)
    {
        InitParts(m_Parts);
        base.Init(paramters);
    }

    /// <summary>
    /// Opened state: all discs stacked on the last column, smallest on top, none draggable.
    /// </summary>
    protected override void OpenInit()
    {
        base.OpenInit();
        int last = m_Cols.Length - 1;
        if (last < 0)
        {
            return;
        }
        // Largest first: each disc placed after goes above it.
        HanoiTowerPart[] parts = (HanoiTowerPart[])m_Parts.Clone();
        System.Array.Sort(parts, (a, b) => b.m_Key.CompareTo(a.m_Key));
        for (int i = 0; i < parts.Length; i++)
        {
            MovePart(parts[i], last);
            parts[i].m_Trigger.raycastTarget = false;
        }
    }

    protected override void CloseInit()
    {
        base.CloseInit();
        RefreshTriggers();
    }

    /// <summary>
    /// Called by a disc when its drag ends, before its layout is restored.
    /// </summary>
    public void ChargeMove(HanoiTowerPart part)
    {
        if (GameDataManager.GetOpreationData(m_OpreationName))
        {
            return;
        }
        int target = GetNearCol(part);
        if (target != -1 && target != part.m_ColIndex && GetTop(part.m_ColIndex) == part)
        {
            HanoiTowerPart top = GetTop(target);
            //大的不能放在小的上面
            if (top == null || top.m_Key > part.m_Key)
            {
                MovePart(part, target);
            }
        }
        RefreshTriggers();

        for (int i = 0; i < m_Parts.Length; i++)
        {
            if (m_Parts[i].m_ColIndex != m_Cols.Length - 1)
            {
                return;
            }
        }
        //全部移到最後一柱 解鎖
        LockOpen();
    }

    /// <summary>
    /// The column whose centre is nearest the disc along x, in world space; -1 without columns.
    /// </summary>
    private int GetNearCol(HanoiTowerPart part)
    {
        int near = -1;
        float min = float.MaxValue;
        for (int i = 0; i < m_Cols.Length; i++)
        {
            float dis = Mathf.Abs(m_Cols[i].position.x - part.transform.position.x);
            if (dis < min)
            {
                min = dis;
                near = i;
            }
        }
        return near;
    }

    /// <summary>
    /// The smallest disc of a column is its top one; null for an empty column.
    /// </summary>
    private HanoiTowerPart GetTop(int col)
    {
        HanoiTowerPart top = null;
        for (int i = 0; i < m_Parts.Length; i++)
        {
            if (m_Parts[i].m_ColIndex == col && (top == null || m_Parts[i].m_Key < top.m_Key))
            {
                top = m_Parts[i];
            }
        }
        return top;
    }

    /// <summary>
    /// The disc keeps its world position; the column's layout then puts it in place.
    /// </summary>
    private void MovePart(HanoiTowerPart part, int col)
    {
        part.transform.SetParent(m_Cols[col]);
        part.transform.SetAsFirstSibling();
        part.m_ColIndex = col;
    }

    /// <summary>
    /// Only the top disc of each column takes drags.
    /// </summary>
    private void RefreshTriggers()
    {
        for (int i = 0; i < m_Parts.Length; i++)
        {
            m_Parts[i].m_Trigger.raycastTarget = GetTop(m_Parts[i].m_ColIndex) == m_Parts[i];
        }
    }
}

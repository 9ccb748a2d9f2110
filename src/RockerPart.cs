/*
 * Moves a piece on a grid of m_ColCount × m_RowCount cells spaced m_OffsetDis apart, one cell per
 * drag along one axis. Once a drag passes a threshold it is locked to its main axis. On release
 * the piece tweens either one cell on or back to its own cell, and a completed step reports the
 * new cell key and its tween to the lock. CalculateMinMax limits the drag bounds to the
 * neighbouring cells that exist.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class RockerPart : DragBase
{

    public LockRockerBase m_Lock;
 

    /// <summary>
    /// The position and indices captured in Init are what ResetRocker returns to.
    /// </summary>
    protected Vector2 m_DefaultPos;
    /// <summary>
    /// Centre of the current cell; drag distances are measured from it.
    /// </summary>
    private Vector2 m_RegionPos;
    private float m_MinMoveDis;
    private float m_MoveSpeed;
    private int m_DefaultRowIndex;
    private int m_DefaultColIndex;

    public int m_RowCount = 3;
    public int m_ColCount = 3;

    public int m_OffsetDis = 100;

    public int m_NowRowIndex = 1;
    public int m_NowColIndex = 1;

    internal Image m_Trigger;



    public override void Init()
    {
        base.Init();
        m_MoveSpeed = m_OffsetDis * 2;
        // With m_OffsetDis 100 this gives a speed of 200 units per second and a 15-unit threshold.
        m_MinMoveDis = m_OffsetDis * 0.15f;
        m_RegionPos = m_DefaultPos = m_trans.anchoredPosition;
        m_DefaultRowIndex = m_NowRowIndex;
        m_DefaultColIndex = m_NowColIndex;
        m_Trigger = GetComponent<Image>();
        CalculateMinMax();
    }



    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        m_RegionPos = m_trans.anchoredPosition;
        // The piece takes no pointer hits until a release tween completes and turns this back on.
        m_Trigger.raycastTarget = false;     
        
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        Vector2 vec = m_NowPos - m_RegionPos;
        float x = Mathf.Abs(vec.x);
        float y = Mathf.Abs(vec.y);
        // Below the threshold the piece follows m_NowPos freely; past it, the smaller axis is
        // pinned to the cell centre.
        if (x > m_MinMoveDis || y > m_MinMoveDis)
        {
            if (x > y)
            {
                m_NowPos.y = m_RegionPos.y;
            }
            else
            {
                m_NowPos.x = m_RegionPos.x;
            }
        }      
        m_trans.anchoredPosition = m_NowPos;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        Vector2 vec = m_NowPos - m_RegionPos;
        float x = Mathf.Abs(vec.x);
        float y = Mathf.Abs(vec.y);
        if (x > y)
        {
            if (x >= m_MinMoveDis)
            {
                if (vec.x > 0)
                {
                    m_NowColIndex++;
                    m_RegionPos.x += m_OffsetDis;          
                }
                else
                {
                    m_NowColIndex--;
                    m_RegionPos.x -= m_OffsetDis;     
                }
                // The tween covers only the remaining gap: a drag of 60 out of 100 at speed 200
                // takes (100 − 60) / 200 = 0.2 s.
                var tweener = m_trans.DOAnchorPos(m_RegionPos, (m_OffsetDis - x) / m_MoveSpeed).OnComplete(() => { m_Trigger.raycastTarget = true; });
                CalculateMinMax();
                // The key uses m_ColCount as row stride, so each cell has its own key.
                int cellKey = m_NowColIndex + m_NowRowIndex * m_ColCount;
                m_Lock.AddMyKey(cellKey, tweener);
            }
            else
            {
                // A drag that is too short returns to the cell; 10 units at speed 200 takes 0.05
                // s.
                m_trans.DOAnchorPos(m_RegionPos, x / m_MoveSpeed).OnComplete(() => { m_Trigger.raycastTarget = true; });               
            }
        }

        else
        {

            if (y >= m_MinMoveDis)
            {
                // UI y grows upward, so dragging up lowers the row index, and row 0 is the top
                // row.
                if (vec.y > 0)
                {
                    m_NowRowIndex--;
                    m_RegionPos.y += m_OffsetDis;                    
                }
                else
                {
                    m_NowRowIndex++;
                    m_RegionPos.y -= m_OffsetDis;            
                }
                var tweener = m_trans.DOAnchorPos(m_RegionPos, (m_OffsetDis - y) / m_MoveSpeed).OnComplete(() => { m_Trigger.raycastTarget = true; });
                CalculateMinMax();
                int cellKey = m_NowColIndex + m_NowRowIndex * m_ColCount;
                m_Lock.AddMyKey(cellKey, tweener);
            }
            else
            {
                m_trans.DOAnchorPos(m_RegionPos, y / m_MoveSpeed).OnComplete(() => { m_Trigger.raycastTarget = true; });                
            }
        }

    }

    /// <summary>
    /// 重置转盘
    /// </summary>
    public void ResetRocker()
    {
        m_Trigger.raycastTarget = true;
        m_NowColIndex = m_DefaultColIndex;
        m_NowRowIndex = m_DefaultRowIndex;
        m_trans.anchoredPosition = m_RegionPos = m_DefaultPos;
        CalculateMinMax();
    }

    /// <summary>
    /// The bounds allow one step toward each neighbour that exists: at column 0, m_Min.x stays at
    /// the cell, and a row below (higher index) lowers m_Min.y.
    /// </summary>
    private void CalculateMinMax()
    {
        m_Max = m_Min = m_RegionPos;
        if (m_NowColIndex < m_ColCount - 1)
        {
            m_Max.x += m_OffsetDis;
        }
        if (m_NowColIndex > 0)
        {
            m_Min.x -= m_OffsetDis;
        }


        if (m_NowRowIndex < m_RowCount - 1)
        {
            m_Min.y -= m_OffsetDis;
        }
        if (m_NowRowIndex > 0)
        {
            m_Max.y += m_OffsetDis;
        }
    }
}

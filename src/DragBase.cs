using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the draggable pieces: a drag moves the RectTransform by the pointer delta, kept inside
/// m_Min..m_Max. A range left unset (both zero) means no limit. A lock inits its own parts; a
/// piece that nothing has inited inits itself in Start.
/// </summary>
public class DragBase : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    protected RectTransform m_trans;
    //拖曳範圍
    protected Vector2 m_Min;
    protected Vector2 m_Max;
    //本次拖曳後的位置 (已限制範圍)
    protected Vector2 m_NowPos;

    private bool m_IsInit;

    /// <summary>
    /// Set here so m_trans is valid before Init; MagnifierBase.Init reads it without base.Init.
    /// </summary>
    void Awake()
    {
        m_trans = transform as RectTransform;
    }

    /// <summary>
    /// For pieces no lock inits (broom, magnifier); a part already inited by its lock is skipped.
    /// </summary>
    void Start()
    {
        if (!m_IsInit)
        {
            Init();
        }
    }

    public virtual void Init()
    {
        m_IsInit = true;
        // A lock may init a part of a pop that has never been active, so Awake may not have run.
        if (m_trans == null)
        {
            m_trans = transform as RectTransform;
        }
        m_NowPos = m_trans.anchoredPosition;
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        m_NowPos = m_trans.anchoredPosition;
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        m_NowPos = m_trans.anchoredPosition + eventData.delta;
        //限制拖曳範圍
        if (m_Min != Vector2.zero || m_Max != Vector2.zero)
        {
            m_NowPos.x = Mathf.Clamp(m_NowPos.x, m_Min.x, m_Max.x);
            m_NowPos.y = Mathf.Clamp(m_NowPos.y, m_Min.y, m_Max.y);
        }
        m_trans.anchoredPosition = m_NowPos;
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        m_NowPos = m_trans.anchoredPosition;
    }
}

/*
 * Lets a tower piece be dragged out of its layout group and hands it to its lock when released.
 * The piece ignores layout only for the length of the drag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HanoiTowerPart : DragBase
{
    public int m_ColIndex;
    public int m_Key;

    private LayoutElement m_LayoutElement;
    public LockHanoiTowerBase m_Lock;
    internal Image m_Trigger;

    public override void Init()
    {
        base.Init();
        m_LayoutElement = GetComponent<LayoutElement>();
        m_Trigger = GetComponent<Image>();
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        m_LayoutElement.ignoreLayout = true;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        // The lock is told of the drop before the piece rejoins the layout.
        m_Lock.ChargeMove(this);
        m_LayoutElement.ignoreLayout = false;
    }

}

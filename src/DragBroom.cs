/*
 * Drags an item that latches onto a knife once within 50 anchored units, then carries it.
 * Releasing below y -10 with the knife attached calls Hide on this object's Image.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragBroom : DragBase {

    public RectTransform m_KnifeTrans;
    bool m_GetKnife;
    public override void OnDrag(PointerEventData eventData) {
        base.OnDrag(eventData);
        // The latch is never cleared, so the knife follows every later drag.
        if (!m_GetKnife) {
            if (Vector2.Distance(m_KnifeTrans.anchoredPosition, m_trans.anchoredPosition) < 50) {
                m_GetKnife = true;
            }
        }
        if (m_GetKnife) {
            m_KnifeTrans.anchoredPosition = m_trans.anchoredPosition;
        }
    }

    public override void OnEndDrag(PointerEventData eventData) {
        if (m_trans.anchoredPosition.y < -10) {
            if (m_GetKnife) {
                GetComponent<Image>().Hide();
            }
        }
    }
}

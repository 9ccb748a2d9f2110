/*
 * Moves a magnifier whose mask follows it while a large picture shifts the other way, scaled by
 * m_PixelRate, so the mask shows the matching part of the picture.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MagnifierBase : DragBase
{
    public RectTransform m_MaskTrans;
    public RectTransform m_BigPicTrans;
    public Vector2 m_PixelRate;
    protected Vector2 m_MagnifierRegionPos;


    public override void Init()
    {
        m_MagnifierRegionPos = m_trans.anchoredPosition;
        // Example: picture 1000×800, mask 200×200, rate (2, 2): half the difference is (400, 300),
        // so the drag bounds are ±200 in x and ±150 in y around the start.
        Vector2 pos = ( m_BigPicTrans.sizeDelta - m_MaskTrans.sizeDelta) * 0.5f;
        m_Max.x = m_MagnifierRegionPos.x + pos.x / m_PixelRate.x;
        m_Max.y = m_MagnifierRegionPos.y + pos.y / m_PixelRate.y;
        m_Min.x = m_MagnifierRegionPos.x - pos.x / m_PixelRate.x;
        m_Min.y = m_MagnifierRegionPos.y - pos.y / m_PixelRate.y;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);

        m_MaskTrans.anchoredPosition = m_trans.anchoredPosition;

        float x = (m_MagnifierRegionPos.x - m_trans.anchoredPosition.x) * m_PixelRate.x; 
        float y = (m_MagnifierRegionPos.y - m_trans.anchoredPosition.y) * m_PixelRate.y;
        m_BigPicTrans.anchoredPosition = new Vector2(x,y);

    }
}

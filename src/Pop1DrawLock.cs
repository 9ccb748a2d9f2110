/*
 * Sprite lock drawer that starts at y -135 after OpenInit and slides to y -134 over 0.5 s on
 * LockOpen.
 */
using UnityEngine;
using DG.Tweening;
public class Pop1DrawLock : LockSpriteBase {

    public RectTransform m_OpenTrans;

    protected override void OpenInit() {
        base.OpenInit();
        m_OpenTrans.anchoredPosition = new Vector2(0,-135);
    }

    public override void LockOpen() {
        base.LockOpen();
        m_OpenTrans.DOAnchorPosY(-134,0.5f);
    }
}

/*
 * Wall popup with four looping DOTween sequences, built paused in Init. Open plays them and Close
 * pauses them, so motion resumes where it stopped. SetAutoKill(false) keeps each sequence alive
 * across pauses, and SetLoops(-1, Restart) repeats it without end.
 */
using UnityEngine;
using DG.Tweening;


public class Pop1InserctWall : PopBase {

    public RectTransform[] m_InserctTrans;
    /// <summary>
    /// Init fills indices 0 to 3 only, and Open and Close touch every slot, so m_InserctTrans must
    /// hold exactly four transforms.
    /// </summary>
    Sequence[] m_InserctTweeners;
    public override void Init(params string[] paramters) {
        m_InserctTweeners = new Sequence[m_InserctTrans.Length];
        // Spins the parent of the first transform a full turn every 4 s at constant speed.
        m_InserctTweeners[0] = DOTween.Sequence().Insert(0, m_InserctTrans[0].parent.DORotate(new Vector3(0, 0, -360), 4, RotateMode.FastBeyond360).SetEase(Ease.Linear)).SetAutoKill(false).SetLoops(-1, LoopType.Restart).Pause();
        // Square path: at each whole second a quick 90 degree local turn starts alongside the next
        // leg; at second 1, for example, it turns and rises to y 150.
        m_InserctTweeners[1] = DOTween.Sequence().Insert(0, m_InserctTrans[1].DOAnchorPosX(50, 1)).Insert(1, m_InserctTrans[1].DORotate(new Vector3(0, 0, -90), 0.1f, RotateMode.LocalAxisAdd)).Insert(1, m_InserctTrans[1].DOAnchorPosY(150, 1)).Insert(2, m_InserctTrans[1].DORotate(new Vector3(0, 0, -90), 0.1f, RotateMode.LocalAxisAdd)).Insert(2, m_InserctTrans[1].DOAnchorPosX(250, 1)).Insert(3, m_InserctTrans[1].DORotate(new Vector3(0, 0, -90), 0.1f, RotateMode.LocalAxisAdd)).Insert(3, m_InserctTrans[1].DOAnchorPosY(50, 1)).SetAutoKill(false).SetLoops(-1, LoopType.Restart).Pause();
        // Three linear legs, each of the last two beginning with a 120 degree local turn.
        m_InserctTweeners[2] = DOTween.Sequence().Insert(0, m_InserctTrans[2].DOAnchorPosX(-250, 1).SetEase(Ease.Linear)).Insert(1, m_InserctTrans[2].DORotate(new Vector3(0, 0, -120), 0.1f, RotateMode.LocalAxisAdd)).Insert(1, m_InserctTrans[2].DOAnchorPos(new Vector2(-150, -50), 1).SetEase(Ease.Linear)).Insert(2, m_InserctTrans[2].DORotate(new Vector3(0, 0, -120), 0.1f, RotateMode.LocalAxisAdd)).Insert(2, m_InserctTrans[2].DOAnchorPos(new Vector2(-50, -150), 1).SetEase(Ease.Linear)).SetAutoKill(false).SetLoops(-1, LoopType.Restart).Pause();
        // Four linear legs, each of the last three beginning with a 90 degree local turn.
        m_InserctTweeners[3] = DOTween.Sequence().Insert(0, m_InserctTrans[3].DOAnchorPos(new Vector2(150, -150), 1).SetEase(Ease.Linear)).Insert(1, m_InserctTrans[3].DORotate(new Vector3(0, 0, -90), 0.1f, RotateMode.LocalAxisAdd)).Insert(1, m_InserctTrans[3].DOAnchorPos(new Vector2(50, -100), 1).SetEase(Ease.Linear)).Insert(2, m_InserctTrans[3].DORotate(new Vector3(0, 0, -90), 0.1f, RotateMode.LocalAxisAdd)).Insert(2, m_InserctTrans[3].DOAnchorPos(new Vector2(150, -50), 1).SetEase(Ease.Linear)).Insert(3, m_InserctTrans[3].DORotate(new Vector3(0, 0, -90), 0.1f, RotateMode.LocalAxisAdd)).Insert(3, m_InserctTrans[3].DOAnchorPos(new Vector2(250, -100), 1).SetEase(Ease.Linear)).SetAutoKill(false).SetLoops(-1, LoopType.Restart).Pause();
    }
    public override void Open() {
        base.Open();
        for (int i = 0; i < m_InserctTweeners.Length; i++) {
            m_InserctTweeners[i].PlayForward();
        }
    }
    public override void Close() {
        base.Close();
        for (int i = 0; i < m_InserctTweeners.Length; i++) {
            m_InserctTweeners[i].Pause();
        }
    }
}

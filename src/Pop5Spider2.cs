/*
 * Same build-once, restart-when-idle click pattern, but here the rotation target spins first for 2
 * seconds, and after a 1-second pause the spider runs a triangular path.
 */
using DG.Tweening;
using UI.Dates;
using UnityEngine;
using UnityEngine.UI;

public class Pop5Spider2 : PopBase
{
	public RectTransform m_SpiderTrans;
	public RectTransform m_RotateTrans;

	private Sequence m_Sequence;

	public void Btn_SpiderClick()
	{
		if (m_Sequence == null)
		{
			// Legs go to x -100 (0.25 s), then to (0, 100) and (100, -100) at 0.75 s each, then to
			// x 0 (0.25 s), with instant rotations between them; total 2 + 1 + 2 = 5 seconds.
			m_Sequence = DOTween.Sequence()
				.Append(m_SpiderTrans.DORotate(new Vector3(0, 0, 90), 0))
				.Append(m_RotateTrans.DORotate(new Vector3(0, 0, -360), 2, RotateMode.FastBeyond360).SetEase(Ease.Linear))
				.AppendInterval(1)
				.Append(m_SpiderTrans.DOAnchorPosX(-100, 0.25f).SetEase(Ease.Linear))
				.Append(m_SpiderTrans.DORotate(new Vector3(0, 0, -30), 0))
				.Append(m_SpiderTrans.DOAnchorPos(new Vector2(0,100), 0.75f).SetEase(Ease.Linear))
				.Append(m_SpiderTrans.DORotate(new Vector3(0, 0, -150), 0))
				.Append(m_SpiderTrans.DOAnchorPos(new Vector2(100, -100), 0.75f).SetEase(Ease.Linear))
				.Append(m_SpiderTrans.DORotate(new Vector3(0, 0, 90), 0))
				.Append(m_SpiderTrans.DOAnchorPosX(0, 0.25f).SetEase(Ease.Linear))
				.SetAutoKill(false);
		}
		else
		{
			if (!m_Sequence.IsPlaying())
			{
				m_Sequence.Restart();
			}
		}
	}
}

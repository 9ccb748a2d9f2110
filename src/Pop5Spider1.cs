/*
 * Popup whose spider button builds a path animation on the first click and replays it with Restart
 * on later clicks while idle.
 */
using DG.Tweening;
using UI.Dates;
using UnityEngine;
using UnityEngine.UI;

public class Pop5Spider1 : PopBase
{
	public RectTransform m_SpiderTrans;
	public RectTransform m_RotateTrans;

	private Sequence m_Sequence;

	public void Btn_SpiderClick()
	{
		if (m_Sequence == null)
		{
			// The spider moves to x -100, y 100, x 100, y -100 and back to x 0, with zero-duration
			// rotations between legs. After a 1-second pause, the second transform spins once over
			// 2 seconds, for a total of 2 + 1 + 2 = 5 seconds.
			m_Sequence = DOTween.Sequence()
				.Append(m_SpiderTrans.DOAnchorPosX(-100, 0.25f).SetEase(Ease.Linear))
				.Append(m_SpiderTrans.DORotate(Vector3.zero, 0))
				.Append(m_SpiderTrans.DOAnchorPosY(100, 0.5f).SetEase(Ease.Linear))
				.Append(m_SpiderTrans.DORotate(new Vector3(0, 0, -90), 0))
				.Append(m_SpiderTrans.DOAnchorPosX(100, 0.5f).SetEase(Ease.Linear))
				.Append(m_SpiderTrans.DORotate(new Vector3(0, 0, -180), 0))
				.Append(m_SpiderTrans.DOAnchorPosY(-100, 0.5f).SetEase(Ease.Linear))
				.Append(m_SpiderTrans.DORotate(new Vector3(0, 0, 90), 0))
				.Append(m_SpiderTrans.DOAnchorPosX(0, 0.25f).SetEase(Ease.Linear))
				.AppendInterval(1)
				.Append(m_RotateTrans.DORotate(new Vector3(0, 0, -360), 2, RotateMode.FastBeyond360).SetEase(Ease.Linear))
				.SetAutoKill(false);
		}
		else
		{
			// Clicks during playback are ignored instead of restarting the animation midway.
			if (!m_Sequence.IsPlaying())
			{
				m_Sequence.Restart();
			}
		}
	}
}

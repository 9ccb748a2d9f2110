/*
 * Popup with only a spider transform; the first click builds a sequence that plays at once, and
 * later clicks restart it only when it has stopped.
 */
using DG.Tweening;
using UI.Dates;
using UnityEngine;
using UnityEngine.UI;

public class Pop5Spider3 : PopBase
{
	public RectTransform m_SpiderTrans;

	private Sequence m_Sequence;
	
	public void Btn_SpiderClick()
	{
		if (m_Sequence == null)
		{
			// Two phases: up to y 100 and down to y -100 at 0.5 s each, a 1-second pause, then
			// four 0.25 s legs through (-100,0), (0,100), (100,0) and (0,-100), for a total of 1 +
			// 1 + 1 = 3 seconds.
			m_Sequence = DOTween.Sequence()
				.Append(m_SpiderTrans.DORotate(Vector3.zero, 0))
				.Append(m_SpiderTrans.DOAnchorPosY(100, 0.5f).SetEase(Ease.Linear))
				.Append(m_SpiderTrans.DORotate(new Vector3(0,0,180), 0))
				.Append(m_SpiderTrans.DOAnchorPosY(-100, 0.5f).SetEase(Ease.Linear))
				.AppendInterval(1)
				.Append(m_SpiderTrans.DORotate(new Vector3(0, 0, 30), 0))
				.Append(m_SpiderTrans.DOAnchorPos(new Vector2(-100,0), 0.25f).SetEase(Ease.Linear))
				.Append(m_SpiderTrans.DORotate(new Vector3(0, 0, -30), 0))
				.Append(m_SpiderTrans.DOAnchorPos(new Vector2(0, 100), 0.25f).SetEase(Ease.Linear))
				.Append(m_SpiderTrans.DORotate(new Vector3(0, 0, -150), 0))
				.Append(m_SpiderTrans.DOAnchorPos(new Vector2(100,0), 0.25f).SetEase(Ease.Linear))
				.Append(m_SpiderTrans.DORotate(new Vector3(0, 0, 150), 0))
				.Append(m_SpiderTrans.DOAnchorPos(new Vector2(0,-100), 0.25f).SetEase(Ease.Linear))
				.SetAutoKill(false);
		}
		else
		{
			// SetAutoKill(false) keeps the finished sequence alive, which is what lets Restart
			// reuse it here.
			if (!m_Sequence.IsPlaying())
			{
				m_Sequence.Restart();
			}
		}
	}
}

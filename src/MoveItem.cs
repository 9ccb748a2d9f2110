/*
 * Click-driven mover that slides RectTransforms to target anchored positions, each with its own
 * delay and duration, and saves the result as state 1. With m_CanRewind, one paused sequence that
 * is not auto-killed is built in Init and played forward or backward on alternate clicks. Without
 * it, a one-shot sequence runs once and later clicks do nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One movement: reaches m_TargetPos after waiting m_Delay seconds and moving for m_Time seconds (1
/// by default).
/// </summary>
[System.Serializable]
public class MoveInfo
{
	public RectTransform m_Trans;
	public Vector2 m_TargetPos;
	public float m_Delay;
	public float m_Time = 1;
}

public class MoveItem : OperationBase, IPointerClickHandler
{
	public MoveInfo[] m_MoveInfos;
	public bool m_CanRewind;

	private Sequence m_Tweener;

	public override void Init()
	{
		if (m_CanRewind)
		{
			m_Tweener = DOTween.Sequence().SetAutoKill(false).Pause();
			for (int i = 0; i < m_MoveInfos.Length; i++)
			{
				m_Tweener.Insert(m_MoveInfos[i].m_Delay, m_MoveInfos[i].m_Trans.DOAnchorPos(m_MoveInfos[i].m_TargetPos, m_MoveInfos[i].m_Time));
			}
			if (m_Value == 1)
			{
				// Complete jumps the paused sequence to its end, so a saved state of 1 restores
				// the moved layout without animating.
				m_Tweener.Complete();
			}
		}
		else
		{
			if (m_Value == 1)
			{
				for (int i = 0; i < m_MoveInfos.Length; i++)
				{
					m_MoveInfos[i].m_Trans.anchoredPosition = m_MoveInfos[i].m_TargetPos;
				}
			}
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		if (!string.IsNullOrEmpty(m_NeedItemName))
		{
			if (bag.IsSelect(m_NeedItemName))
			{
				if (m_ItemDestroy)
				{
					bag.UseItem(m_ItemDestroy);
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(m_FloatingTextId))
				{
					UIRoot.Instance.ShowTop(m_FloatingTextId);
				}
				return;
			}
		}
		if (m_Value == 1)
		{
			if (!m_CanRewind)
			{
				return;
			}
			// Plays backwards from the current position, so a click during the forward move turns
			// it back rather than snapping.
			m_Tweener.PlayBackwards();
			m_Value = 0;
		}
		else
		{
			if (m_CanRewind)
			{
				m_Tweener.PlayForward();
			}
			else
			{
				// Not kept in a field; DOTween plays new sequences automatically, and the saved
				// value of 1 blocks any repeat.
				Sequence sequence = DOTween.Sequence();
				for (int i = 0; i < m_MoveInfos.Length; i++)
				{
					sequence.Insert(m_MoveInfos[i].m_Delay, m_MoveInfos[i].m_Trans.DOAnchorPos(m_MoveInfos[i].m_TargetPos, m_MoveInfos[i].m_Time));
				}
			}
			m_Value = 1;
		}
	}
}

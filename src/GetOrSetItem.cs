/*
 * Clickable scene element that grants items and switches image states, gated on an optional
 * selected bag item. On load, Init restores the end state instantly through Handle when the saved
 * value reads 1. A click checks the requirement, adds every item named in m_GetItemName, records
 * the operation through SaveOperationData and runs SmoothHandle, optionally after m_DelayStart
 * seconds. SmoothHandle uses the animated Hide/Show calls and then calls a same-named method on
 * the current mission by reflection.
 */
using DG.Tweening;
using UI.Dates;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GetOrSetItem : OperationBase , IPointerClickHandler
{
	public Image[] m_HideImages;
	public Image[] m_RayCastFalseImages;
	public Image[] m_ShowImages;
	public Image[] m_RayCastTrueImages;
	public Image[] m_InVisiableImages;
	public Image[] m_VisiableImages;
	public string[] m_GetItemName;
	public float m_DelayStart;

	public override void Init()
	{
		if(m_Value == 1)
		{
			Handle();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		// An empty m_NeedItemName means no requirement; otherwise the needed item must be the one
		// selected in the bag, or the click only shows the optional floating text and stops.
		if (!string.IsNullOrEmpty(m_NeedItemName))
		{
			if (bag.IsSelect(m_NeedItemName))
			{
				// The selected item is used only when m_ItemDestroy is set, and because the flag
				// itself is passed, UseItem always receives true here.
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
		for(int i = 0; i < m_GetItemName.Length; i++)
		{
			bag.GetItem(GameDataManager.GetItemInfo(m_GetItemName[i]),true,true);
		}
		GameDataManager.SaveOperationData(m_OperationName);
		// With a positive delay, the "Pre" hook is invoked right after scheduling and the visuals
		// plus main hook follow later; for operation name "X", PreX is called first and X after
		// the delay.
		if(m_DelayStart > 0)
		{
			CoroutineManager.Instance.DelayStart(m_DelayStart, () =>
			{
				SmoothHandle();
			});
			var method = MissionManager.Instance.m_MissionNow.GetType().GetMethod("Pre" + m_OperationName);
			if (method != null)
			{
				method.Invoke(MissionManager.Instance.m_MissionNow, null);
			}
		}
		else
		{
			SmoothHandle();
		}
	}

	public void SmoothHandle()
	{
		for (int i = 0; i < m_HideImages.Length; i++)
		{
			m_HideImages[i].Hide();
		}

		for (int i = 0; i < m_ShowImages.Length; i++)
		{
			m_ShowImages[i].Show();
		}

		for (int i = 0; i < m_VisiableImages.Length; i++)
		{
			m_VisiableImages[i].Visiable();
		}

		for (int i = 0; i < m_InVisiableImages.Length; i++)
		{
			m_InVisiableImages[i].InVisiable();
		}

		for (int i = 0; i < m_RayCastTrueImages.Length; i++)
		{
			m_RayCastTrueImages[i].raycastTarget = true;
		}

		for (int i = 0; i < m_RayCastFalseImages.Length; i++)
		{
			m_RayCastFalseImages[i].raycastTarget = false;
		}
		// GetMethod finds a public method named exactly m_OperationName on the mission's runtime
		// type; when none exists, the call is skipped silently.
		var method = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName);
		if (method != null)
		{
			method.Invoke(MissionManager.Instance.m_MissionNow, null);
		}
	}

	/// <summary>
	/// Instant restore for saved state: the Hide and Show groups use InVisiable and Visiable
	/// instead, and no mission hook is called.
	/// </summary>
	public void Handle()
	{
		for (int i = 0; i < m_HideImages.Length; i++)
		{
			m_HideImages[i].InVisiable();
		}

		for (int i = 0; i < m_ShowImages.Length; i++)
		{
			m_ShowImages[i].Visiable();
		}

		for (int i = 0; i < m_VisiableImages.Length; i++)
		{
			m_VisiableImages[i].Visiable();
		}

		for (int i = 0; i < m_InVisiableImages.Length; i++)
		{
			m_InVisiableImages[i].InVisiable();
		}

		for (int i = 0; i < m_RayCastTrueImages.Length; i++)
		{
			m_RayCastTrueImages[i].raycastTarget = true;
		}

		for (int i = 0; i < m_RayCastFalseImages.Length; i++)
		{
			m_RayCastFalseImages[i].raycastTarget = false;
		}
	}
}

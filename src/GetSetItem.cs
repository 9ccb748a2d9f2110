/*
 * Two-state toggle whose saved m_Value flips between 0 and 1 on every successful click. One
 * direction adds m_ItemName to the bag; the other requires the selected needed item and uses it
 * up. With m_FirsetGet true, state 0 gives the item and state 1 needs one; with it false, the
 * roles swap. SmoothHandle animates into state 1 and SmoothFlip back to state 0, each invoking a
 * mission method named after the operation plus "1" or "0". On load, Init snaps instantly to state
 * 1 through Handle when the saved value is 1.
 */
using DG.Tweening;
using UI.Dates;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GetSetItem : OperationBase, IPointerClickHandler
{
	public Image[] m_HideImages;
	public Image[] m_RayCastFalseImages;
	public Image[] m_ShowImages;
	public Image[] m_RayCastTrueImages;
	public Image[] m_InVisiableImages;
	public Image[] m_VisiableImages;
	public string m_ItemName;
	public bool m_FirsetGet;

	/// <summary>
	/// Set in Init; OnPointerClick relies on Init having run first.
	/// </summary>
	private Window_Bag m_Bag;

	public override void Init()
	{
		m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		if (m_Value == 1)
		{
			Handle();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (m_FirsetGet)
		{
			if (m_Value == 1)
			{
				// Using the needed item always consumes it via UseItem(true); without it selected,
				// only the floating text shows and the state stays unchanged.
				if (m_Bag.IsSelect(m_NeedItemName))
				{
					m_Bag.UseItem(true);
				}
				else
				{
					if (!string.IsNullOrEmpty(m_FloatingTextId))
					{
						UIRoot.Instance.ShowTop(m_FloatingTextId);
					}
					return;
				}
				// The new state is saved before the transition and the mission hook run.
				m_Value = 0;
				SmoothFlip();
			}
			else
			{
				m_Bag.GetItem(GameDataManager.GetItemInfo(m_ItemName), true, true);
				m_Value = 1;
				SmoothHandle();
			}
		}
		else
		{
			if (m_Value == 1)
			{
				m_Bag.GetItem(GameDataManager.GetItemInfo(m_ItemName), true, true);
				m_Value = 0;
				SmoothFlip();
			}
			else
			{
				if (m_Bag.IsSelect(m_NeedItemName))
				{
					m_Bag.UseItem(true);
				}
				else
				{
					if (!string.IsNullOrEmpty(m_FloatingTextId))
					{
						UIRoot.Instance.ShowTop(m_FloatingTextId);
					}
					return;
				}
				m_Value = 1;
				SmoothHandle();
			}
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
		// Concatenating the int builds the name, so operation "Door" looks up "Door1" here, and
		// SmoothFlip looks up "Door0".
		var method = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName + 1);
		if (method != null)
		{
			method.Invoke(MissionManager.Instance.m_MissionNow, null);
		}
	}

	/// <summary>
	/// Exact inverse of SmoothHandle: each image group gets the opposite call and both raycast
	/// groups swap their flags, returning the element to state 0.
	/// </summary>
	public void SmoothFlip()
	{
		for (int i = 0; i < m_HideImages.Length; i++)
		{
			m_HideImages[i].Show();
		}

		for (int i = 0; i < m_ShowImages.Length; i++)
		{
			m_ShowImages[i].Hide();
		}

		for (int i = 0; i < m_VisiableImages.Length; i++)
		{
			m_VisiableImages[i].InVisiable();
		}

		for (int i = 0; i < m_InVisiableImages.Length; i++)
		{
			m_InVisiableImages[i].Visiable();
		}

		for (int i = 0; i < m_RayCastTrueImages.Length; i++)
		{
			m_RayCastTrueImages[i].raycastTarget = false;
		}

		for (int i = 0; i < m_RayCastFalseImages.Length; i++)
		{
			m_RayCastFalseImages[i].raycastTarget = true;
		}
		var method = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName + 0);
		if (method != null)
		{
			method.Invoke(MissionManager.Instance.m_MissionNow, null);
		}
	}

	/// <summary>
	/// Init calls this only when the saved value is 1; state 0 leaves the images as the scene set
	/// them.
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

/*
 * Handlers that close the animation window, directly or after a fade, and hand control on: three
 * start a chat script by id, one calls GameManager.GoTo, and Anim5 returns to the start screen
 * once its chat finishes.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class AnimationEvent : MonoBehaviour
{
	public void Anim1()
	{
		Window_Chat.ChargeStartChat("4", true);
		WindowManager.Instance.CloseWindow(WindowName.Window_Anim);
	}

	public void Anim2()
	{
		WindowManager.Instance.CloseWindow(WindowName.Window_Anim);
		GameManager.Instance.GoTo(3, true);
	}

	public void Anim3()
	{
		Window_Chat.ChargeStartChat("10", true);
		WindowManager.Instance.CloseWindow(WindowName.Window_Anim);
	}

	public void Anim4()
	{
		Window_Chat.ChargeStartChat("14", true);
		WindowManager.Instance.CloseWindow(WindowName.Window_Anim);
	}

	public void Anim5()
	{
		// Unlike the other handlers, the window stays open here; all teardown waits for the finish
		// callback registered below.
		Window_Chat.ChargeStartChat("18", false);
		Window_Chat.SetFinishCallBack(() =>
		{
			// The loading background fades in over 0.5 seconds, and the window is closed and reset
			// only after that fade completes.
			UIRoot.Instance.m_LoadingBg.DOFade(1, 0.5f).OnComplete(() =>
			{
				WindowManager.Instance.CloseWindow(WindowName.Window_Anim);
				GameManager.Instance.BackToStart();
				UIRoot.Instance.m_LoadingBg.color = Color.clear;
				Window_Start start = WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start);
				start.Btn_CloseMissionPanel();
				start.Btn_Like();
			});
		});
	}
}

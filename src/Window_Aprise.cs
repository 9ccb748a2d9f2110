/*
 * A rating prompt: Init stretches the mask to full screen, sets the localized button and content
 * texts and hides the black overlay. Btn_Aprise opens AppConst.LikeUrl, and closing also closes
 * Window_Chat and calls GameManager.BackToStart.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Norvario.SDK;

public class Window_Aprise : WindowBase {

	public Text m_ContentText;
	public Text m_ApriseText;
	public Text m_CancelText;
	public RectTransform m_MaskTrans;

	public override void Init(WindowName Name) {
		base.Init(Name);

		m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
		m_ApriseText.SetText(TextID.BtnAppraise);
		m_CancelText.SetText(TextID.BtnCancel);

		m_ContentText.text = LanguageManager.Instance.GetText ("2049");
		UIRoot.Instance.HideBlack (true, null);
	}

	public override void Close()
	{
		base.Close ();
		WindowManager.Instance.CloseWindow(WindowName.Window_Chat);
		GameManager.Instance.BackToStart ();
	}

	public void Btn_Aprise(){
		Application.OpenURL (AppConst.LikeUrl);
		Close ();
	}
}

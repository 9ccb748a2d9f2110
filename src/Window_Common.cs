/*
 * Drives shared in-game controls: a tap effect on empty screen space, the mission title, a paid
 * skip button, and buttons that forward to other windows and managers. Update triggers the tap
 * effect on each press. ShowSkip or ShowSkipBtn arms the skip button with a cost and a callback,
 * which Btn_Skip charges for. RefreshName and RefreshLanguageText keep the title in the current
 * language.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class Window_Common : WindowBase
{
    public Image m_SkipImage;
    public Text m_MissionNameText;
    public Text m_SkipText;
    public RectTransform m_ClickEffectTrans;
    public GameObject m_SkipBtn;
    public Text m_SkipNumText;

    private Sequence m_ClickTweener;
    private string m_MissionNameID;
    /// <summary>
    /// ID written into the analytics entry for a skip; only ShowSkip sets it.
    /// </summary>
    private string m_SkipID = "";
    private Action m_SkipCallBack;
    private int m_SkipNum;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        // Spins the effect a full turn over 0.5 s while, from 0.1 s, it shrinks to zero and fades
        // out over 0.4 s. Auto-kill is off so the sequence can be restarted, and completing it at
        // once leaves the effect invisible until the first click.
        m_ClickTweener = DOTween.Sequence().Append(m_ClickEffectTrans.DORotate(new Vector3(0, 0, -360), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear)).Insert(0.1f, m_ClickEffectTrans.DOScale(Vector3.zero, 0.4f)).Insert(0.1f, m_ClickEffectTrans.GetComponent<Image>().DOFade(0, 0.4f)).SetAutoKill(false);
        m_ClickTweener.Complete();

        m_SkipText.SetText(TextID.BtnSkip);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ShowClickEffect();
        }
    }

    public void ShowClickEffect()
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = Input.mousePosition;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        UIRoot.Instance.m_GraphicRaycast.Raycast(eventData, raycastResults);
        // Any UI graphic under the pointer suppresses the effect, so it appears only on taps over
        // empty space.
        if (raycastResults.Count > 0) return;
        m_ClickEffectTrans.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        m_ClickTweener.Restart();
    }

    public void RefreshName(MissionBase Mission)
    {
        // The mission enum value is offset by 150 and the name of that enum member is used as the
        // text key; e.g. a value of 3 uses the name of member 153.
        m_MissionNameID = ((MissionName)((int)Mission.m_MissionName + 150)).ToString();
        m_MissionNameText.text = LanguageManager.Instance.GetText(m_MissionNameID);
    }

    public void RefreshLanguageText()
    {
        // Reuses the stored key so the title can be re-translated without the mission object.
        m_MissionNameText.text = LanguageManager.Instance.GetText(m_MissionNameID);
        m_SkipText.SetText(TextID.BtnSkip);
    }

    public void ShowSkipBtn(int SkipNum, Action SkipCallBack)
    {
        m_SkipBtn.SetActive(true);
        m_SkipCallBack = SkipCallBack;
        m_SkipNum = SkipNum;
        // Cost is passed in directly, and m_SkipID keeps its previous value.
        m_SkipNumText.text = "x" + SkipNum;
    }

    public void ShowSkip(string SkipID, Action SkipCallBack)
    {
        m_SkipBtn.SetActive(true);
        m_SkipCallBack = SkipCallBack;
        // Cost comes from SkipManager for this skip ID.
        m_SkipNum = SkipManager.Instance.GetSkipGold(SkipID);
        m_SkipNumText.text = "x" + m_SkipNum;
        m_SkipID = SkipID;
    }

    public void HideSkipBtn()
    {
        m_SkipBtn.SetActive(false);
        // A null callback makes Btn_Skip do nothing.
        m_SkipCallBack = null;
    }

    public void Btn_Help()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Window_AlreadyBuyTip.OpenWindow();
    }

    public void Btn_Skip()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        if (m_SkipCallBack != null)
        {
            // Without enough gold, a notice opens and nothing is charged. Otherwise gold is
            // deducted before the callback runs, and the purchase is logged afterwards.
            if (GameDataManager.Gold < m_SkipNum)
            {
                WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowGoldNotEnough();
                return;
            }
            GameDataManager.Gold -= m_SkipNum;
            m_SkipCallBack();

            GameAnalysis.OnPurchase("跳过谜题:" + m_SkipID, 1, m_SkipNum);
        }
    }

    public void Btn_BackToStart()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting).m_HorizontalGo.SetActive(true);
    }

    public void Btn_PanelClose()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        MissionManager.Instance.ClosePanel();
    }

    public void Btn_PopClose()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        MissionManager.Instance.ClosePop();
    }

    public void Btn_Shop()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }

    public void Btn_FreeGold()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // When IsBuyFree is set, one gold is granted at once and counted in AdCount, and an open
        // store window is refreshed. Otherwise the ad confirmation for one gold is shown.
        if (GameManager.Instance.IsBuyFree)
        {
            GameDataManager.Gold += 1;
            GameDataManager.AdCount += 1;
            Window_Store t_Store = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
            if (t_Store != null)
            {
                t_Store.UpdateFreeGoldBtn();
                t_Store.m_GoldCount.text = GameDataManager.Gold.ToString();
            }
            // The text's [num] placeholder is filled with the granted amount.
            UIRoot.Instance.ShowFloatingText(LanguageManager.Instance.GetText("110").Replace("[num]", "1"), true);
        }
        else
        {
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowADConfirm(1);
        }
    }
}

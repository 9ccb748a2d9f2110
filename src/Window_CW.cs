/*
 * Drives a shared dialog with either one OK button or a Yes/No pair. Each Show method sets the
 * title and content, then calls OpenCWOk or OpenCWYesNo, which picks the button layout and clears
 * old callbacks. After that it assigns the callbacks that the button handlers run once the window
 * has closed. Several flows change gold in GameDataManager and refresh the gold labels of the
 * store or tips windows when those windows exist.
 */
using System;
using UnityEngine;
using UnityEngine.UI;




public class Window_CW : WindowBase
{

    public Text m_CWTitleText;
    public Text m_CWContent;



    public Text m_CWOKText;
    public Text m_CWYesText;
    public Text m_CWNoText;

    public GameObject m_CWYNGo;
    public GameObject m_CWOkGo;
    public RectTransform m_MaskTrans;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        // Stretches the mask to UIRoot's full screen size so it covers the whole display behind
        // the dialog.
        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
    }

    /// <summary>
    /// Run by the Yes/OK and Cancel buttons. Both layout methods reset them to null, so every Show
    /// method must assign them after picking a layout.
    /// </summary>
    Action m_YesCallback;
    Action m_CancelCallback;

    public void Btn_CWYes()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Close runs before the callback, so a callback that opens Window_CW again, as the skip
        // and ad flows do, runs after this dialog has closed.
        Close();
        m_YesCallback?.Invoke();
    }

    public void Btn_CWCancel()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Close();
        m_CancelCallback?.Invoke();
    }

    void OpenCWOk()
    {
        // Resets the single button to the default Yes label, so ShowGoldNotEnough must relabel it
        // after this call.
        m_CWOKText.SetText(TextID.BtnYes);
        m_CWOkGo.SetActive(true);
        m_CWYNGo.SetActive(false);
        m_YesCallback = m_CancelCallback = null;
    }

    void OpenCWYesNo()
    {
        m_CWYesText.SetText(TextID.BtnYes);
        m_CWNoText.SetText(TextID.BtnCancel);
        m_CWOkGo.SetActive(false);
        m_CWYNGo.SetActive(true);



        m_YesCallback = m_CancelCallback = null;

    }



    public void ShowConnectionFailed()
    {
        m_CWTitleText.SetText(TextID.ConnectionFailedTitle);
        m_CWContent.SetText(TextID.ConnectionFailedContent);
        // Hides the loading indicator so it does not stay up with the failure message; OK just
        // closes, because no callback is set.
        UIRoot.Instance.CloseLoading();
        OpenCWOk();
    }

    public void ShowCongratulation(Action selectFinishCallBack)
    {
        m_CWTitleText.SetText(TextID.CongratulationTitle);
        m_CWContent.SetText(TextID.CongratulationContent);
        OpenCWYesNo();
        // Yes opens the like page and then runs the whole cancel chain, so both buttons end in
        // BackToStart followed by selectFinishCallBack.
        m_YesCallback = new Action(() =>
        {
            Application.OpenURL(AppConst.LikeUrl);
        });
        m_CancelCallback = new Action(() =>
        {
            GameManager.Instance.BackToStart();
        });
        m_CancelCallback += selectFinishCallBack;
        // Delegates are immutable, so this adds the cancel chain as it is at this point; Yes runs
        // OpenURL, then BackToStart, then selectFinishCallBack.
        m_YesCallback += m_CancelCallback;
    }

    /// <summary>
    /// 使用金币确认e
    /// </summary>
    public void ShowUseGoldConfirm(int ConsumeNum, Action YesCallback)
    {
        // Gold is checked before the dialog shows. With Gold 30 and ConsumeNum 50 the window shows
        // the not-enough message instead of the confirm.
        if (ConsumeNum > GameDataManager.Gold)
        {
            ShowGoldNotEnough();
            return;
        }
        m_CWTitleText.text = string.Empty;
        m_CWContent.text = LanguageManager.Instance.GetText(105.ToString()).Replace("[consume]", ConsumeNum.ToString());
        OpenCWYesNo();
        // The caller's callback runs first, then the added step takes the cost. With Gold 100 and
        // ConsumeNum 30, the tips window label then reads 70.
        m_YesCallback = YesCallback;
        m_YesCallback += () =>
        {
            GameDataManager.Gold -= ConsumeNum;
            Window_Tips window_Tips = WindowManager.Instance.GetWindow<Window_Tips>(WindowName.Window_Tips);
            if (window_Tips != null)
            {
                window_Tips.m_GoldCountText.text = GameDataManager.Gold.ToString();
            }
        };
    }



    /// <summary>
    /// 金币不足
    /// </summary>
    public void ShowGoldNotEnough()
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.GoldNotEnough);
        OpenCWOk();
        // OK closes the tips window if it exists and opens the store.
        m_YesCallback = () =>
        {
            Window_Tips window_Tips = WindowManager.Instance.GetWindow<Window_Tips>(WindowName.Window_Tips);

            if (window_Tips != null)
            {
                window_Tips.Close();
            }
            WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        };

        /// <summary>
        /// 领取金币
        /// </summary>
        m_CWOKText.SetText(TextID.BtnGetGold);
    }
    //奖励金币
    public void ShowRewardGold(int Num)
    {

        // Gold is credited as soon as the message shows, not when OK is pressed.
        GameDataManager.Gold += Num;
        Window_Store store = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
        if (store != null)
        {
            store.m_GoldCount.text = GameDataManager.Gold.ToString();
        }
        m_CWTitleText.SetText(TextID.CongratulationTitle);
        m_CWContent.text = LanguageManager.Instance.GetText(110.ToString()).Replace("[num]", Num.ToString());
        OpenCWOk();
    }

    public void ShowADConfirm(int Num)
    {
        m_CWTitleText.SetText(TextID.TrapedTitle);
        m_CWContent.text = LanguageManager.Instance.GetText(106.ToString()).Replace("[num]", Num.ToString());
        OpenCWYesNo();
        // Yes starts a rewarded ad, and nothing is granted until the ad's result callback reports
        // success.
        m_YesCallback = () =>
        {
            AdManager.Instance.ShowRewardAd((isSucc) =>
            {
                if (isSucc)
                {

                    GameDataManager.Gold += Num;
                    GameDataManager.AdCount++;
                    Window_Store store = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
                    if (store != null)
                    {
                        store.UpdateFreeGoldBtn();
                        store.m_GoldCount.text = GameDataManager.Gold.ToString();
                    }
                    UIRoot.Instance.ShowFloatingText(LanguageManager.Instance.GetText(110.ToString()).Replace("[num]", Num.ToString()));
                    GameAnalysis.VideoGetGold();
                }
                else
                {
                    // On failure a new ad-not-ready message opens through WindowManager, because
                    // this dialog was already closed by Btn_CWYes.
                    Window_CW window_CW = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
                    window_CW.ShowAdNotReady();
                }
            });
        };
    }

    public void ShowAppraiseConfirm(int Num)
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.text = LanguageManager.Instance.GetText(118.ToString()).Replace("[num]", Num.ToString());
        OpenCWYesNo();
        // In one step, Yes opens the like page, grants the reward and sets IsAppraise, then hides
        // both appraise entries in the store.
        m_YesCallback = () =>
        {
            Application.OpenURL(AppConst.LikeUrl);
            GameDataManager.Gold += Num;
            GameDataManager.IsAppraise = true;
            GameAnalysis.AppraiseGetGold();
            Window_Store window_Store = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
            window_Store.m_GoldCount.text = GameDataManager.Gold.ToString();
            window_Store.m_AppraiseGo.SetActive(false);
            window_Store.m_FreeAppraiseGo.SetActive(false);
            UIRoot.Instance.ShowFloatingText(LanguageManager.Instance.GetText(110.ToString()).Replace("[num]", Num.ToString()));
        };
    }

    /// <summary>
    /// 广告次数已满
    /// </summary>
    public void ShowAdEnough()
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.AdEnough);
        OpenCWOk();
    }

    public void ShowAdNotReady()
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.AdNotReady);
        OpenCWOk();
    }

    /// <summary>
    /// Yes makes the given start window delete the data of its selected mission; Cancel does
    /// nothing.
    /// </summary>
    public void ShowDeleteSave(Window_Start Window)
    {
        m_CWContent.SetText(TextID.DeleteSaveContent);
        m_CWTitleText.text = string.Empty;
        OpenCWYesNo();
        m_YesCallback = new Action(() =>
        {
            Window.DeleteSave();
        });
    }



    public void ShowSkipConfirm(int ConsumeNum, Action YesCallback)
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.text = LanguageManager.Instance.GetText(109.ToString()).Replace("[consume]", ConsumeNum.ToString());
        OpenCWYesNo();
        m_CWYesText.SetText(TextID.BtnSkip);
        m_YesCallback = () =>
        {
            // Unlike ShowUseGoldConfirm, gold is checked only when Yes is pressed. If it is short,
            // a not-enough message opens and nothing runs or is deducted.
            if (GameDataManager.Gold < ConsumeNum)
            {
                Window_CW window_CW = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
                window_CW.ShowGoldNotEnough();
                return;
            }
            YesCallback.Invoke();
            GameDataManager.Gold -= ConsumeNum;
        };
    }


    /// <summary>
    /// Returns the instance from WindowManager so a Show call can be chained onto it.
    /// </summary>
    public static Window_CW OpenWindow()
    {
        return WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
    }


}

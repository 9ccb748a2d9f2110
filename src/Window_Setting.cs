/*
 * Runs the settings window: a sound switch animated by a reusable tween, a language button that
 * cycles through seven languages, and links to the store, home and policy pages. RefreshLanguage
 * updates its own labels and passes the change to the start and common windows. HomeShow and Close
 * switch the layout used when the window is opened from the start screen.
 */
using DG.Tweening;
using Norvario.SDK;
using UnityEngine;
using UnityEngine.UI;

public class Window_Setting : WindowBase
{
    public Image m_SoundTrigger;
    public Text m_TitleText;
    public Text m_LanguageTitleText;
    public Text m_LanguageText;
    public Text m_SoundTitleText;
    public Text m_SoundText;

    public RectTransform m_MaskTrans;
    public RectTransform m_LanguageBgTrans;
    public RectTransform m_SoundBtnTrans;
    public GameObject m_HorizontalGo;
    public GameObject m_MoreGameGo;

    public GameObject m_PrivacyGo;

    /// <summary>
    /// The language the labels were last built for. It starts at 0, so the first refresh runs
    /// whenever the stored language is nonzero.
    /// </summary>
    int m_NowLanguage;

    Tweener m_SoundTweener;
    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        // Slides the button to x 23 over 0.25 s; forward means OFF and backward means ON.
        // Auto-kill is off so the tween can be replayed both ways, and both end callbacks turn
        // clicks back on.
        m_SoundTweener = m_SoundBtnTrans.DOAnchorPosX(23f, 0.25f).OnRewind(() =>
        {
            m_SoundTrigger.raycastTarget = true;

        }).OnComplete(() =>
          {
              m_SoundTrigger.raycastTarget = true;
          }).SetAutoKill(false).Pause();

        if (GameDataManager.IsOpenSound)
        {
            m_SoundText.text = "ON";
        }
        else
        {
            m_SoundText.text = "OFF";
            // When sound starts off, jumps straight to the OFF end without animating.
            m_SoundTweener.Complete();
        }


    }

    public override void Open()
    {
        base.Open();
        RefreshLanguage();

    }

    public override void Close()
    {
        base.Close();
        m_HorizontalGo.SetActive(true);
        m_PrivacyGo.SetActive(false);
    }

    public void RefreshLanguage()
    {
        if (m_NowLanguage == GameDataManager.Language)
        {
            return;
        }
        m_TitleText.SetText(TextID.SettingTitle);
        m_LanguageTitleText.SetText(TextID.LanguageTitle);
        m_SoundTitleText.SetText(TextID.SoundTitle);
        m_LanguageText.SetText(TextID.Language);
        // Sizes the background to the text width plus 50, so a 120-wide label gives 170.
        m_LanguageBgTrans.sizeDelta = new Vector2(m_LanguageText.preferredWidth + 50, m_LanguageBgTrans.sizeDelta.y);
        m_NowLanguage = GameDataManager.Language;

        WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start).RefreshLanguage();

        Window_Common common = WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common);
        if (common != null)
        {
            common.RefreshLanguageText();
        }


    }

    public void Btn_LanguageClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Cycles through 1 to 7: 3 becomes 4, and 7 wraps to 1.
        GameDataManager.Language = GameDataManager.Language % 7 + 1;
        // Text data is reloaded before the refresh so the labels read from the chosen language.
        LanguageManager.Instance.GetLanguageInfo();
        RefreshLanguage();
        NotificationCenter.Instance.DoNotificationCenter(NotificationName.RefreshLanguage);
    }

    public void Btn_SoundClick()
    {
        // Clicks stay off until the tween finishes or rewinds, so a second click cannot start in
        // the middle of the animation.
        m_SoundTrigger.raycastTarget = false;
        if (GameDataManager.IsOpenSound)
        {
            GameDataManager.IsOpenSound = false;
            m_SoundTweener.PlayForward();
            SoundManager.Instance.PauseBGM();
            m_SoundText.text = "OFF";
        }
        else
        {
            GameDataManager.IsOpenSound = true;
            m_SoundTweener.PlayBackwards();
            SoundManager.Instance.PlayBGM();
            m_SoundText.text = "ON";
        }
        SoundManager.Instance.PlayEffect(SoundName.button);
    }
    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Window_Link.OpenWindow();
    }

    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        AntiAddiction.StandAlone.AntiAddiction.checkState();
    }
    public void Btn_Store()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }

    public void Btn_Home()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        GameManager.Instance.BackToStart();
        Close();
    }

    public void Btn_Privacy()
    {
        EVVANORApp.Instance.ShowPrivacyWeb("http://gamestudio.example/privacy_cn.html");
    }
    public void Btn_Terms()
    {
        EVVANORApp.Instance.ShowPrivacyWeb("http://gamestudio.example/terms_cn.html");
    }

    public void HomeShow()
    {
        // The home layout hides the horizontal group and shows the privacy links only off those
        // platforms; Close undoes both.
        m_HorizontalGo.SetActive(false);
        if (!EVVANOR.Tools.IsGooglePlayOrIOS())
        {
            m_PrivacyGo.SetActive(true);
        }
    }
}

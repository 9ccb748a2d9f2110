/*
 * Plays a dialogue paragraph one line at a time with a portrait and name plate on each of two
 * sides. ChargeStartChat checks the saved watched flag and the paragraph table, opens the window
 * and calls StartChat, which resets state and starts DelayStart to show the first line a frame
 * later. Each content click either finishes the typewriter effect or advances with SetContentText,
 * which places the speaker on a side. After the last line, Close saves the watched flag, resets
 * the layout and runs the queued finish callback once.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Chat : WindowBase
{
    public Image m_MaskImage;
    public Image[] m_ChImages;
    public Text[] m_ChNameTexts;
    public Text m_ContentText;
    public RectTransform m_CursorTrans;
    public RectTransform[] m_ChNameBgTrans;

    private Sprite m_DefaultMaskSprite;
    private string m_ParagraphId;
    private string[] m_TextsId;
    /// <summary>
    /// Index of the next line to show; SetContentText advances it after displaying a line.
    /// </summary>
    private int m_NowIndex;
    /// <summary>
    /// True while the typewriter tween runs; a click then completes the line instead of advancing.
    /// </summary>
    private bool m_IsTypeWord;
    /// <summary>
    /// Blocks clicks until the first line is on screen.
    /// </summary>
    private bool m_IsBegin;
    private bool m_IsSave;
    /// <summary>
    /// Side (0 or 1) of the most recent speaker; a new speaker takes the other one.
    /// </summary>
    private int m_LastSide;

    /// <summary>
    /// Static so a callback can be registered before the window opens. On Close it is cleared and
    /// then invoked once, so a callback may register one for a chat it starts.
    /// </summary>
    private static Action m_FinishedCallBack;

    private Sprite[] m_ChSprites;
    private string[] m_ChNames;

    /// <summary>
    /// Seconds per character of typing.
    /// </summary>
    private float m_PerWordSpeed = 0.05f;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        // The cursor bob tween is built once, kept alive and paused, so each chat can resume it
        // and Close can pause it.
        m_CursorTrans.DOAnchorPosY(-50f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetAutoKill(false).Pause();
        m_MaskImage.rectTransform.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        // Names and portraits are indexed by the speaker number from the chat data. Index 3 has an
        // empty name and no portrait, and index 2 has a name but no portrait.
        m_ChNames = new string[] { LanguageManager.Instance.GetText("1083"), LanguageManager.Instance.GetText("1082"), LanguageManager.Instance.GetText("1084"), string.Empty };
        m_ChSprites = new Sprite[] { AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Boy"), AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Girl"), null, null };
        m_DefaultMaskSprite = m_MaskImage.sprite;
    }

    public static bool ChargeStartChat(string ParagraphId, bool IsSave = true)
    {
        // Returns false without opening anything when the paragraph was already watched or is
        // unknown.
        if (GameDataManager.GetOpreationData("WatchChat" + ParagraphId))
        {
            return false;
        }

        string[] t_TextsId;
        if (GameDataManager.m_ChatParagraphDic.TryGetValue(ParagraphId, out t_TextsId))
        {
            Window_Chat Chat = WindowManager.Instance.OpenWindow<Window_Chat>(WindowName.Window_Chat);
            Chat.StartChat(ParagraphId, t_TextsId, IsSave);
            return true;
        }
        return false;
    }

    public static void SetFinishCallBack(Action FinishedCallBack)
    {
        // Callbacks accumulate until Close runs them all once.
        if (m_FinishedCallBack == null)
        {
            m_FinishedCallBack = FinishedCallBack;
        }
        else
        {
            m_FinishedCallBack += FinishedCallBack;
        }
    }

    private void StartChat(string ParagraphId, string[] ChatTextsId, bool IsSave)
    {
        // Names are read again for each chat so a language change since Init is picked up.
        m_ChNames = new string[] { LanguageManager.Instance.GetText("1083"), LanguageManager.Instance.GetText("1082"), LanguageManager.Instance.GetText("1084"), string.Empty };
        m_ParagraphId = ParagraphId;
        m_TextsId = ChatTextsId;
        m_IsSave = IsSave;
        m_NowIndex = 0;
        // Starting from 1 puts the first new speaker on side 0, since (1 + 1) % 2 = 0.
        m_LastSide = 1;
        StartCoroutine(DelayStart());
        AdManager.Instance.HideBannerAd();
    }

    private void SetContentText()
    {
        int t_ChatManIndex = GameDataManager.m_ChatManDic[m_TextsId[m_NowIndex]];
        string t_ChName = m_ChNames[t_ChatManIndex];
        string t_Text = LanguageManager.Instance.GetText(m_TextsId[m_NowIndex]);
        int t_Side = -1;
        // A speaker is recognised by the name text already shown on a side. E.g. for lines by A,
        // B, A: A goes to side 0, B to side 1, and the third line finds A on side 0 and only swaps
        // the highlight.
        if (m_ChNameTexts[0].text.Equals(t_ChName))
        {
            t_Side = 0;
        }
        else if (m_ChNameTexts[1].text.Equals(t_ChName))
        {
            t_Side = 1;
        }
        if (t_Side != -1)
        {
            // The listener is greyed and its name plate collapsed; a side without a sprite is made
            // transparent instead.
            int otherside = (t_Side + 1) % 2;
            if (m_ChImages[otherside].sprite != null)
            {
                m_ChImages[otherside].color = Color.grey;
            }
            else
            {
                m_ChImages[otherside].color = Color.clear;
            }
            if (m_ChImages[t_Side].sprite != null)
            {
                m_ChImages[t_Side].color = Color.white;
            }
            else
            {
                m_ChImages[t_Side].color = Color.clear;
            }

            m_ChNameBgTrans[otherside].sizeDelta = new Vector2(0, m_ChNameBgTrans[otherside].sizeDelta.y);
            if (string.IsNullOrEmpty(t_ChName))
            {
                m_ChNameBgTrans[t_Side].sizeDelta = new Vector2(0, m_ChNameBgTrans[t_Side].sizeDelta.y);
            }
            else
            {
                // Name plate width is the text's preferred width plus 60 padding, tweened over 0.1
                // s.
                m_ChNameBgTrans[t_Side].DOSizeDelta(new Vector2(m_ChNameTexts[t_Side].preferredWidth + 60f, m_ChNameBgTrans[t_Side].sizeDelta.y), 0.1f);
            }
            m_LastSide = t_Side;
        }
        else
        {
            // For a speaker not yet shown, the previous speaker is dimmed and the opposite side is
            // taken over with the new portrait and name.
            int t_NewSide = (m_LastSide + 1) % 2;

            if (m_ChImages[m_LastSide].sprite != null)
            {
                m_ChImages[m_LastSide].color = Color.grey;
            }
            else
            {
                m_ChImages[m_LastSide].color = Color.clear;
            }
            m_ChNameBgTrans[m_LastSide].sizeDelta = new Vector2(0, m_ChNameBgTrans[m_LastSide].sizeDelta.y);

            if (m_ChSprites[t_ChatManIndex] != null)
            {
                m_ChImages[t_NewSide].sprite = m_ChSprites[t_ChatManIndex];
                m_ChImages[t_NewSide].SetNativeSize();
                m_ChImages[t_NewSide].color = Color.white;
            }
            else
            {
                m_ChImages[t_NewSide].color = Color.clear;
            }

            if (string.IsNullOrEmpty(t_ChName))
            {
                m_ChNameBgTrans[t_NewSide].sizeDelta = new Vector2(0, m_ChNameBgTrans[t_NewSide].sizeDelta.y);
            }
            else
            {
                m_ChNameTexts[t_NewSide].text = t_ChName;
                m_ChNameBgTrans[t_NewSide].DOSizeDelta(new Vector2(m_ChNameTexts[t_NewSide].preferredWidth + 60f, m_ChNameBgTrans[t_NewSide].sizeDelta.y), 0.1f);
            }

            m_LastSide = t_NewSide;
        }

        m_ContentText.text = string.Empty;
        // Duration scales with length: 40 characters at 0.05 s each type out in 2 s.
        m_ContentText.DOText(t_Text, m_PerWordSpeed * t_Text.Length).OnComplete(() => m_IsTypeWord = false);
        m_IsTypeWord = true;
        m_NowIndex++;
    }

    public override void Close()
    {
        // With IsSave false the watched flag is not written, so the paragraph can play again
        // later.
        if (m_IsSave)
        {
            GameDataManager.SaveOperationData("WatchChat" + m_ParagraphId);
        }
        m_IsBegin = false;
        m_CursorTrans.DOPause();
        m_ChNameTexts[0].text = m_ChNameTexts[1].text = string.Empty;
        m_ContentText.text = string.Empty;
        m_ChImages[0].color = m_ChImages[1].color = Color.clear;
        m_ChImages[0].sprite = m_ChImages[1].sprite = null;
        // Both name plates are collapsed to zero width, keeping their height, and their pending
        // size tweens are killed so none reopens them.
        m_ChNameBgTrans[0].sizeDelta = m_ChNameBgTrans[1].sizeDelta = new Vector2(0, m_ChNameBgTrans[1].sizeDelta.y);
        for (int i = 0; i < m_ChNameBgTrans.Length; i++)
        {
            m_ChNameBgTrans[i].DOKill(false);
        }
        base.Close();
        // Runs after base.Close, so the window is already closed when a callback starts another
        // chat.
        if (m_FinishedCallBack != null)
        {
            Action t_FinishedCallBack = m_FinishedCallBack;
            m_FinishedCallBack = null;
            t_FinishedCallBack();
        }
    }

    public void Btn_ContentClick()
    {
        if (!m_IsBegin)
        {
            return;
        }
        if (m_IsTypeWord)
        {
            // DOComplete shows the full text at once and fires OnComplete, which clears
            // m_IsTypeWord so the next click advances.
            m_ContentText.DOComplete();
        }
        else
        {
            SoundManager.Instance.PlayEffect(SoundName.button);
            // A click past the last line closes the window.
            if (m_NowIndex >= m_TextsId.Length)
            {
                Close();
                return;
            }
            SetContentText();
        }
    }

    private IEnumerator DelayStart()
    {
        m_CursorTrans.DOPlayForward();
        // Yielding a value that is not a yield instruction waits one frame before the first line
        // is shown.
        yield return 1;
        SetContentText();
        m_IsBegin = true;
    }
}

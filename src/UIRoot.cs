using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Root of the UI (the UIRoot prefab): the canvas, the layers that hold missions and windows, the
/// floating toast, the top hint, the black fade and the loading covers.
/// </summary>
public class UIRoot : MonoBehaviour
{
    public static UIRoot Instance { get; private set; }

    public Canvas m_Canvas;
    public GraphicRaycaster m_GraphicRaycast;
    /// <summary>
    /// Missions sit under this layer and windows above it, under m_WindowRoot.
    /// </summary>
    public RectTransform m_MissionRoot;
    public RectTransform m_WindowRoot;
    public Vector2 m_FullScreenSize = new Vector2(1920, 1080);
    public Vector3 m_FullScreenScale = Vector3.one;

    public Text m_FloatingText;
    public Text m_TopText;
    public Image m_BlackBg;
    public Image m_LoadingBg;
    public GameObject m_TransLoading;

    private const float ShowTime = 2;

    public void Init()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        m_FloatingText.gameObject.SetActive(false);
        m_TopText.gameObject.SetActive(false);
        m_BlackBg.color = Color.clear;
        m_BlackBg.raycastTarget = false;
        m_LoadingBg.color = Color.clear;
        m_TransLoading.SetActive(false);
    }

    /// <summary>
    /// 飄字: shows a short text that fades out; IsTop puts it above everything else.
    /// </summary>
    public void ShowFloatingText(string Text, bool IsTop = false)
    {
        ShowText(m_FloatingText, Text, IsTop);
    }

    public void ShowFloatingText(TextID Id, bool IsTop = false)
    {
        ShowFloatingText(LanguageManager.Instance.GetText(((int)Id).ToString()), IsTop);
    }

    /// <summary>
    /// 頂部提示: shows the hint with this language id at the top of the screen.
    /// </summary>
    public void ShowTop(string LanguageId)
    {
        ShowText(m_TopText, LanguageManager.Instance.GetText(LanguageId), true);
    }

    private void ShowText(Text Target, string Content, bool IsTop)
    {
        Target.DOKill();
        Target.text = Content;
        Target.color = Color.white;
        Target.gameObject.SetActive(true);
        if (IsTop)
            Target.transform.SetAsLastSibling();
        Target.DOFade(0, 0.5f).SetDelay(ShowTime).OnComplete(() => Target.gameObject.SetActive(false));
    }

    /// <summary>
    /// Fades the screen to black (at once when Immediately) and then calls CallBack.
    /// </summary>
    public void ShowBlack(bool Immediately, Action CallBack)
    {
        FadeBlack(1, Immediately, CallBack);
    }

    public void HideBlack(bool Immediately, Action CallBack)
    {
        FadeBlack(0, Immediately, CallBack);
    }

    private void FadeBlack(float Alpha, bool Immediately, Action CallBack)
    {
        m_BlackBg.DOKill();
        // The black cover blocks touches while it is shown.
        m_BlackBg.raycastTarget = Alpha > 0;
        if (Immediately)
        {
            Color color = m_BlackBg.color;
            color.a = Alpha;
            m_BlackBg.color = color;
            if (CallBack != null)
                CallBack();
            return;
        }
        m_BlackBg.DOFade(Alpha, 0.5f).OnComplete(() =>
        {
            if (CallBack != null)
                CallBack();
        });
    }

    /// <summary>
    /// A transparent cover that blocks touches while a request runs.
    /// </summary>
    public void ShowTransLoading()
    {
        m_TransLoading.SetActive(true);
    }

    /// <summary>
    /// Takes away the loading covers; Fade fades the loading background out instead of clearing it.
    /// </summary>
    public void CloseLoading(bool Fade = false)
    {
        m_TransLoading.SetActive(false);
        if (Fade)
            m_LoadingBg.DOFade(0, 0.5f);
        else
            m_LoadingBg.color = Color.clear;
    }
}

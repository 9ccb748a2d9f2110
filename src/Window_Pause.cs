/*
 * Pauses the game while the window is open. Open sets Time.timeScale to 0, pauses the music and
 * swaps ads; Close sets timeScale back to 1 and resumes the music.
 */
using UnityEngine;
public class Window_Pause : WindowBase
{
    public RectTransform m_BgTrans;

    /// <summary>
    /// Shows whether the pause window is up; it is set at the end of Open and Close so other code
    /// can check it.
    /// </summary>
    [HideInInspector]
    public bool IsOpen = false;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_BgTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;

    }

    public override void Open()
    {
        base.Open();
        Time.timeScale = 0;


        Debug.Log("---------------游戏暂停了--------------");
        SoundManager.Instance.PauseBGM();
        AdManager.Instance.ShowClueAd();
        AdManager.Instance.HideBannerAd();
        IsOpen = true;
    }

    public override void Close()
    {
        base.Close();
        Time.timeScale = 1;
        Debug.Log("---------------游戏恢复了--------------");
        SoundManager.Instance.PlayBGM();
        AdManager.Instance.HideClueAd();
        IsOpen = false;
    }


}

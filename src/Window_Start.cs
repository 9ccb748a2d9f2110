/*
 * Drives the start screen: mission selection, logo and mission names by language, a privacy
 * prompt, and buttons that open other windows. The arrows, RefreshMission, mission start and save
 * deletion all share the index in m_SelectIndex. A mission starts only after a login callback,
 * which is moved onto the main thread. Several buttons reset or unlock saved settings directly.
 */
using DG.Tweening;
using Norvario.SDK;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Window_Start : WindowBase
{
    public Image m_MissionImage;
    public Image m_MissionLock;
    public Image m_MoreGameTrigger;
    public Image m_Next;
    public Image m_Prev;
    public Text m_MissionName;
    public Text m_RestoreText;
    public Sprite[] m_MissionSprites;
    public RectTransform m_BgTrans;
    public RectTransform m_MaskTrans;
    public RectTransform m_RestoreBgTrans;
    public GameObject m_MissionSelectPanel;
    public Image m_TitleImage;
    private int m_SelectIndex = 0;
    int m_NowLanguage = 0;


    public override void Init(WindowName Name)
    {
        base.Init(Name);

        // A LastMission of -1 means none was saved, so the index stays 0. DeleteSave and
        // Btn_DeleteInfos write -1.
        if (GameDataManager.LastMission != -1)
        {
            m_SelectIndex = GameDataManager.LastMission;
        }
        m_MissionImage.sprite = m_MissionSprites[m_SelectIndex];
        m_MaskTrans.localScale = m_BgTrans.localScale = UIRoot.Instance.m_FullScreenScale;
        
    }

    public override void Open()
    {
        base.Open();
        RefreshLanguage();
        // This is the only place the more-game trigger is turned on, and only when server info
        // arrived and ads are shown.
        if (GameDataManager.ServerBackInfo && GameDataManager.IsShowAd)
        {
            m_MoreGameTrigger.enabled = true;
        }
        SoundManager.Instance.PlayBGM(SoundName.bgm1);

        if (!GameDataManager.IsPrivacyOk)
        {
            Debug.Log("显示协议");
            // Only the agree callback records consent, so the prompt appears on each open until
            // the player accepts.
            EVVANORApp.Instance.ShowPrivacy(null, () =>
            {
                GameDataManager.IsPrivacyOk = true;
            });
        }
        else
        {
            Debug.Log("协议同意了");
        }

    }


    public void RefreshLanguage()
    {
        if (m_NowLanguage == GameDataManager.Language)
        {
            return;
        }
        // Mission name keys are offset by 150, so index 2 reads text key "152".
        m_MissionName.text = LanguageManager.Instance.GetText((m_SelectIndex + 150).ToString());
        m_NowLanguage = GameDataManager.Language;



        if (GameDataManager.Language == (int)LanaguageType.Chinese)
        {
            m_TitleImage.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Logo_Cn");
        }
        else
        {
            m_TitleImage.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "logo_EN");
        }
        // Resizes the image to the native size of the newly loaded sprite.
        m_TitleImage.SetNativeSize();
    }

    public void DeleteSave()
    {
        // Clears only the data of the selected mission.
        GameDataManager.ClearMissionDatas(m_SelectIndex);
        MissionManager.Instance.ClearAll();
        GameDataManager.LastMission = -1;
    }

    public void RefreshMission(int index)
    {
        m_SelectIndex = index;
        m_MissionImage.sprite = m_MissionSprites[m_SelectIndex];
        m_MissionName.text = LanguageManager.Instance.GetText((m_SelectIndex + 150).ToString());

        // A mission counts as unlocked when the setting "Mission" plus its index is true.
        if (GameDataManager.GetSetttingData("Mission" + index, false))
        {
            m_MissionLock.enabled = false;
        }
        else
        {
            m_MissionLock.enabled = true;
        }

        // The arrows hide at the ends of the range 0 to 4.
        if (index <= 0)
        {
            m_Prev.enabled = false;
        }
        else
        {
            m_Prev.enabled = true;
        }
        if (index >= 4)
        {
            m_Next.enabled = false;
        }
        else
        {
            m_Next.enabled = true;
        }
    }

    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Window_Link.OpenWindow();
    }
    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Window_GiftKey.OpenWindow();
    }
    public void Btn_Store()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }
    public void Btn_SettingClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting).HomeShow();
    }
    public void Btn_Restore()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        IAPManager.Instance.RestoreTransaction();
    }

    public void Btn_MissionNext(int value)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Wraps around the sprite count: with 5 sprites, 4 plus 1 gives 0, and 0 minus 1 gives 4.
        m_SelectIndex = (m_SelectIndex + value + m_MissionSprites.Length) % m_MissionSprites.Length;
        RefreshMission(m_SelectIndex);
    }

    public void Btn_MissionClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        if (GameDataManager.GetSetttingData("Mission" + m_SelectIndex, false))
        {
            StartMission(m_SelectIndex);
        }
    }

    public void Btn_DeleteMissionInfo()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowDeleteSave(this);
    }

    public void Btn_OpenMissionPanel()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Until the first mission is finished, the panel is skipped and mission 0 starts directly.
        if (GameDataManager.GetSetttingData("Mission1Finish", false))
        {
            m_MissionSelectPanel.SetActive(true);
        }
        else
        {
            StartMission(0);
        }
    }

    void StartMission(int index)
    {
        TapTapLogin.Login(() =>
        {
            // The login callback may run off the main thread, so the start is queued back onto it,
            // since Unity objects must be used there.
            EVVANOR.Loom.QueueOnMainThread((a) =>
            {
                GameManager.Instance.StartMission(index);
            });
        });
    }

    public void Btn_CloseMissionPanel()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_MissionSelectPanel.SetActive(false);
    }

    public void Btn_DeleteInfos()
    {
        // The sound flag is read before the wipe and written back afterwards, so deleting data
        // keeps the sound choice.
        bool isOpenSound = GameDataManager.IsOpenSound;
        FileManager.DeleteFile("Setting");
        FileManager.DeleteFile("GameTips");
        foreach (MissionName missionname in Enum.GetValues(typeof(MissionName)))
        {
            GameDataManager.ClearMissionDatas((int)missionname);
        }
        GameDataManager.m_SettingDic.Clear();
        MissionManager.Instance.ClearAll();
        // Saved after the clear so the first mission stays unlocked.
        GameDataManager.SaveSetting("Mission0", "1");
        TipManager.Instance.ClearData();
        GameDataManager.IsOpenSound = isOpenSound;
        GameDataManager.LastMission = -1;
    }

    public void Btn_OpenConsolo()
    {

    }

    /// <summary>
    /// 解锁全关卡
    /// </summary>
    public void Btn_UnlockAll()
    {
        // Unlocks missions 0 to 4 and marks the first as finished, which lets the selection panel
        // open.
        for (int i = 0; i < 5; i++)
        {
            GameDataManager.SaveSetting("Mission" + i, "1");
        }
        GameDataManager.SaveSetting("Mission1Finish", "True");
    }

    /// <summary>
    /// 加金币
    /// </summary>
    public void Btn_AddGold()
    {
        // Adds 500 gold with no cap and no confirmation.
        GameDataManager.Gold += 500;
    }

    public void Btn_DebuPanel()
    {
        GameManager.Instance.ShowDebuPanel();
    }
}

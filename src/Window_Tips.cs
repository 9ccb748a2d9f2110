/*
 * Shows the current mission's hint list and lets the player view a hint or pay gold to unlock it.
 * Init reads per-mission costs and name IDs from a JSON text asset. Open refreshes text, rebuilds
 * the rows only when the mission has changed, and shows the selection panel. A click opens the
 * hint picture if its saved unlock key is set; otherwise a gold confirmation's callback saves the
 * key and opens it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_Tips : WindowBase
{
    private AspectRatioFitter m_AspectRatioFitter;

    public Image m_TipPic;

    public Text m_TitleText;
    public Text m_TitleText2;

    public Text m_GoldCountText;

    public RectTransform m_TipItemContent;
    public RectTransform m_TipPicContent;

    public GameObject m_SelectionPanel;
    public GameObject m_TipPanel;

    public GameObject m_TipItemPrefab;

    /// <summary>
    /// One entry per JSON record, indexed by mission number; m_TipConsumes and m_TipNamesID are
    /// read in parallel by tip index.
    /// </summary>
    private TipConsume[] m_TipConsumeInfo;

    private List<TipItem> m_TipItemPool = new List<TipItem>();

    /// <summary>
    /// Starts at -1 so the first EnterMission call never matches and builds the list.
    /// </summary>
    private int m_NowMission = -1;
    private int m_NowLanguage;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_AspectRatioFitter = m_TipPic.GetComponent<AspectRatioFitter>();
        GameDatas jsonInfo = JsonUtility.FromJson<GameDatas>(AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "TipConsume").text);
        m_TipConsumeInfo = new TipConsume[jsonInfo.Infos.Length];
        for (int i = 0; i < jsonInfo.Infos.Length; i++)
        {
            TipConsume tipConsume = new TipConsume();
            m_TipConsumeInfo[i] = tipConsume;
            // Texts[1] holds semicolon-separated costs, so "10;20;30" becomes {10, 20, 30}; a
            // non-numeric part makes int.Parse throw.
            string[] dtTips = jsonInfo.Infos[i].Texts[1].Split(';');
            tipConsume.m_TipConsumes = new int[dtTips.Length];
            for (int j = 0; j < dtTips.Length; j++)
            {
                tipConsume.m_TipConsumes[j] = int.Parse(dtTips[j]);
            }
            tipConsume.m_TipNamesID = jsonInfo.Infos[i].Texts[2].Split(';');
        }
    }


    public override void Open()
    {
        base.Open();
        RefreshLanguage();
        EnterMission();
        m_GoldCountText.text = GameDataManager.Gold.ToString();
        m_TipPanel.SetActive(false);
        m_SelectionPanel.SetActive(true);
    }


    /// <summary>
    /// 刷新多语言
    /// </summary>
    public void RefreshLanguage()
    {
        if (m_NowLanguage == GameDataManager.Language)
            return;
        m_NowLanguage = GameDataManager.Language;
        m_TitleText.SetText(TextID.TipTitle);
        m_TitleText2.text = m_TitleText.text;
        for (int i = 0; i < m_TipItemPool.Count; i++)
        {
            m_TipItemPool[i].RefershName();
        }
    }

    public void EnterMission()
    {
        // Returns early when the mission is unchanged, so reopening keeps the rows built last
        // time.
        if ((int)MissionManager.Instance.m_MissionNow.m_MissionName == m_NowMission)
            return;
        m_NowMission = (int)MissionManager.Instance.m_MissionNow.m_MissionName;

        m_TipItemContent.anchoredPosition = Vector2.zero;
        int i = 0;
        // Reuses pooled rows first, up to the smaller of the pool size and this mission's tip
        // count.
        while (i < m_TipItemPool.Count && i < m_TipConsumeInfo[m_NowMission].m_TipConsumes.Length)
        {
            Sprite sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Level" + m_NowMission + "Cover" + i);
            // The unlock key joins mission and index, e.g. mission 2, tip 1 gives "Level2Tip1";
            // unlocked tips are set up without a cost.
            if (GameDataManager.GetSetttingData("Level" + m_NowMission + "Tip" + i, false))
            {
                m_TipItemPool[i].InitTip(sprite, m_TipConsumeInfo[m_NowMission].m_TipNamesID[i]);
            }
            else
            {
                m_TipItemPool[i].InitTip(sprite, m_TipConsumeInfo[m_NowMission].m_TipNamesID[i], m_TipConsumeInfo[m_NowMission].m_TipConsumes[i]);
            }
            i++;
        }

        // Creates rows for tips beyond the pool and adds them to it, so later missions can reuse
        // them.
        while (i < m_TipConsumeInfo[m_NowMission].m_TipConsumes.Length)
        {
            Sprite sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Level" + m_NowMission + "Cover" + i);
            TipItem tipItem = GameObject.Instantiate(m_TipItemPrefab).GetComponent<TipItem>();
            tipItem.transform.SetParent(m_TipItemContent, false);
            if (GameDataManager.GetSetttingData("Level" + m_NowMission + "Tip" + i, false))
            {
                tipItem.InitTip(sprite, m_TipConsumeInfo[m_NowMission].m_TipNamesID[i]);
            }
            else
            {
                tipItem.InitTip(sprite, m_TipConsumeInfo[m_NowMission].m_TipNamesID[i], m_TipConsumeInfo[m_NowMission].m_TipConsumes[i]);
            }
            // Copies i so each handler keeps its own index; capturing the loop variable would pass
            // its final value to every handler.
            int index = i;
            tipItem.m_Button.onClick.AddListener(() =>
            {
                Btn_ItemClick(index);
            });
            m_TipItemPool.Add(tipItem);
            i++;
        }

        // Hides pooled rows left over when this mission has fewer tips than the pool holds.
        for (; i < m_TipItemPool.Count; i++)
        {
            m_TipItemPool[i].gameObject.SetActive(false);
        }
    }

    public void OpenTip(int index)
    {
        Sprite sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Level" + m_NowMission + "Tip" + index);
        m_TipPic.sprite = sprite;
        // Matches the fitter to the sprite's shape, e.g. an 800 by 600 rect gives 1.333.
        m_AspectRatioFitter.aspectRatio = sprite.textureRect.width / sprite.textureRect.height;
        m_TipPicContent.anchoredPosition = Vector2.zero;
        m_SelectionPanel.SetActive(false);
        m_TipPanel.SetActive(true);
    }

    public void Btn_CloseTip()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_TipPanel.SetActive(false);
        m_SelectionPanel.SetActive(true);
    }

    public void Btn_ItemClick(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        if (GameDataManager.GetSetttingData("Level" + m_NowMission + "Tip" + index, false))
        {
            OpenTip(index);
        }
        else
        {
            // Locked tips open the confirmation window with this tip's cost; UseGoldCallBack runs
            // only through the callback given here.
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowUseGoldConfirm(m_TipConsumeInfo[m_NowMission].m_TipConsumes[index], () =>
            {
                UseGoldCallBack(index);
            });
        }
    }

    public void Btn_BuyGold()
    {
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        Btn_CloseWindow();
    }

    private void UseGoldCallBack(int index)
    {
        // Saves the key that Btn_ItemClick and EnterMission check; the pool index equals the tip
        // index because rows are added in tip order.
        GameDataManager.SaveSetting("Level" + m_NowMission + "Tip" + index, "1");
        OpenTip(index);
        m_TipItemPool[index].UnLockTip();
    }
}

/*
 * Runs the third mission's fishing and bird-nest puzzle. Init restores the placed fish and its
 * looping shake from saved operation data, and plays the intro until it has been watched. Btn_Fish
 * alternates between placing the worm, which shows the fish, and taking the fish key once, saving
 * each step through GameDataManager so Init can rebuild the scene. PreShotM3BirdNest plays a
 * stone-throw timeline, and the other buttons switch panels, start chats or go to another mission.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission3 : MissionBase {
    public Image m_FishImage;  //M3 鱼
    public RectTransform m_M3BoxTrans;  //鱼钩
    public RectTransform m_ShotStoneTrans;  //M3 投石块
    public PanelBase m_PanelBeach; //M3画布 沙滩场景
    public PanelBase m_PanelHouse; //M3画布 房间场景

    private bool m_SetFish;  //M3 是否使用过鱼

    public override void Init(MissionName Name)
    {
        base.Init(Name);

        if (GameDataManager.GetOpreationData("SetM3Fish"))
        {
            // m_SetFish mirrors the saved flag so Btn_Fish can tell the fish is out without
            // re-reading it.
            m_SetFish = true;
            m_FishImage.Visiable();
            // Shakes 3° on z with vibrato 50, looping forever; Btn_Fish stops it with DOKill when
            // the key is taken.
            m_FishImage.rectTransform.DOShakeRotation(1,new Vector3(0,0,3),50).SetLoops(-1, LoopType.Yoyo);
        }
 
        if (!GameDataManager.GetOpreationData("WatchChat10"))
        {
            WindowManager.Instance.OpenWindow<Window_Anim>(WindowName.Window_Anim).OpenAnim("Anim3");
        }
    }

    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlayBGM(SoundName.bgm4);
        GameAnalysis.SetUserLevel(10);
    }

    #region M3

    /// <summary>
    /// 投石 鸟吃掉而且打落钩子
    /// </summary>
    public void PreShotM3BirdNest()
    {
        // Resetting the hook first lets the sequence replay from the same start.
        m_M3BoxTrans.anchoredPosition = new Vector2(-342, 192);

        // Timeline: the stone flies from 0 to 0.25 s and vanishes at once through a zero-length
        // fade. The hook falls to its first point from 0.25 to 0.75 s while tilting to -55° from
        // 0.25 to 0.5 s. It then slides to rest from 0.75 to 1.25 s and turns to -20° from 1.0 to
        // 1.1 s. Insert does not move the append point, so each Append starts where the previous
        // one ended.
        DOTween.Sequence()
               .Append(m_ShotStoneTrans.DOAnchorPos(new Vector2(-342, 185), 0.25f))
               .Append(m_ShotStoneTrans.GetComponent<Image>().DOFade(0, 0))
               .Append(m_M3BoxTrans.DOAnchorPos(new Vector2(-272, -16.5f), 0.5f).SetEase(Ease.Linear))
               .Insert(0.25f, m_M3BoxTrans.DORotate(new Vector3(0, 0, -55), 0.25f))
               .Append(m_M3BoxTrans.DOAnchorPos(new Vector2(-108, -123), 0.5f).SetEase(Ease.Linear))
               .Insert(1, m_M3BoxTrans.DORotate(new Vector3(0, 0, -20), 0.1f))
               ;
    }

    public void Btn_RodeEndClick()
    {
        // With the map already held, the tap opens the beach panel and starts chat 12. Otherwise a
        // black fade runs, and its callback removes the black and starts chat 11.
        if (GameDataManager.GetOpreationData("GetM3Map"))
        {
            MissionManager.Instance.OpenPanel(m_PanelBeach);
            Window_Chat.ChargeStartChat("12", true);
        }
        else
        {
            UIRoot.Instance.ShowBlack(false, () =>
            {
                UIRoot.Instance.HideBlack(false, null);
                Window_Chat.ChargeStartChat("11", false);
            });
        }
    }

    public void Btn_Fish()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // The key can be taken only once. After GetM3FishKey is saved, taps go to the worm branch
        // even though m_SetFish is still true.
        if (m_SetFish && !GameDataManager.GetOpreationData("GetM3FishKey"))
        {
            m_FishImage.rectTransform.DOKill();
            m_FishImage.Hide();
            bag.GetItem(GameDataManager.GetItemInfo("M3FishKey"), true, true);

            GameDataManager.SaveMissionData("SetM3Fish", string.Empty);
            GameDataManager.SaveOperationData("GetM3FishKey");
        }
        else
        {
            // Without the worm selected in the bag, the tap does nothing.
            if (!bag.IsSelect("M3FishWorm"))
            {
                return;
            }

            m_SetFish = true;
            bag.UseItem(true);
            m_FishImage.Show();
            // Waits 3 s before shaking, unlike the immediate shake restored in Init.
            m_FishImage.rectTransform.DOShakeRotation(1, new Vector3(0, 0, 3), 50).SetLoops(-1, LoopType.Yoyo).SetDelay(3);
            GameDataManager.SaveOperationData("SetM3Fish");
        }
    }

    /// <summary>
    /// Mission3 M3 进入Mission4 房间
    /// </summary>
    public void Btn_OpenDoor()
    {
        GameManager.Instance.GoTo(4, true);
    }
    #endregion
}

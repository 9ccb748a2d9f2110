/*
 * Drives another puzzle scene. Handlers place two mirrors from the bag, react to the box and
 * curtain operations, move a balloon, and run the closing chat and animation. The ice box gives
 * way to the door once SetM5Mirrow1, SetM5Mirrow2, RemoveM5Curtain and BreakM5Box are all saved;
 * four handlers each play the same light-and-fade sequence when their flag checks pass.
 * InitOperation restores placed mirrors and, while the door is still uncollected, the melted
 * state, without replaying the lights.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission5 : MissionBase
{
    public RectTransform m_BalloonTrans;
    public Image m_GetM5Key3, m_GetM5Key4;
    public Image m_IceBox;
    public Image m_GetM5Door2;

    public Image[] m_SetMirrowTriggers;
    public Image[] m_Mirrows;
    public Image[] m_Lights;

    /// <summary>
    /// Balloon position step, cycling through 0, 1 and 2.
    /// </summary>
    int m_BallStep = 0;
    /// <summary>
    /// Counts Btn_Finish clicks. The count is held only in this field, so it starts at 0 for each
    /// new scene object.
    /// </summary>
    int m_Step;

    public override void Init(MissionName Name)
    {
        base.Init(Name);
        // The intro animation plays until WatchChat14 has been saved.
        if(!GameDataManager.GetOpreationData("WatchChat14"))
            WindowManager.Instance.OpenWindow<Window_Anim>(WindowName.Window_Anim).OpenAnim("Anim4");
    }
    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlayBGM(SoundName.bgm1);
        GameAnalysis.SetUserLevel(13);
    }
    public override void InitOperation()
    {
        base.InitOperation();
        if (GameDataManager.GetOpreationData("SetM5Mirrow1"))
        {
            // A placed mirror's trigger is turned off so the mirror cannot be placed a second
            // time.
            m_SetMirrowTriggers[0].raycastTarget = false;
            m_Mirrows[0].Visiable();
        }
        if (GameDataManager.GetOpreationData("SetM5Mirrow2"))
        {
            m_SetMirrowTriggers[1].raycastTarget = false;
            m_Mirrows[1].Visiable();
        }
        // Rebuilds the finished melt without the lights: the ice box is hidden and unclickable,
        // and the door is shown and clickable. This happens only while the door has not been
        // taken.
        if(GameDataManager.GetOpreationData("RemoveM5Curtain") && GameDataManager.GetOpreationData("SetM5Mirrow2") && GameDataManager.GetOpreationData("SetM5Mirrow1") && GameDataManager.GetOpreationData("BreakM5Box")
            && !GameDataManager.GetOpreationData("GetM5Door2"))
        {
            m_IceBox.InVisiable(false);
            m_GetM5Door2.Visiable(true);
        }
    }

    public void GetSetM5Ladder10()
    {
        // Turns the key's click target on only while GetM5Key3 is unsaved, so a collected key
        // cannot be taken again.
        if (!GameDataManager.GetOpreationData("GetM5Key3"))
        {
            m_GetM5Key3.raycastTarget = true;
        }
        else
        {
            m_GetM5Key3.raycastTarget = false;
        }
    }
    public void GetSetM5Ladder21()
    {
        // Same rule for the fourth key.
        if (!GameDataManager.GetOpreationData("GetM5Key4"))
        {
            m_GetM5Key4.raycastTarget = true;
        }
        else
        {
            m_GetM5Key4.raycastTarget = false;
        }
    }
    public void BreakM5Box()
    {
        // Tests the other three flags, not BreakM5Box itself.
        if (GameDataManager.GetOpreationData("SetM5Mirrow1") && GameDataManager.GetOpreationData("SetM5Mirrow2") && GameDataManager.GetOpreationData("RemoveM5Curtain"))
        {
            m_Lights[0].Show();
            m_Lights[1].Show();
            // Only the third light's show tween carries the callback, and all three lights start
            // together. Then the lights and the ice box fade out over 3 s while the door fades in,
            // and the click target moves from the box to the door.
            m_Lights[2].Show().OnComplete(() =>
            {
                m_Lights[0].DOFade(0, 3);
                m_Lights[1].DOFade(0, 3);
                m_Lights[2].DOFade(0, 3);
                m_IceBox.DOFade(0, 3);
                m_GetM5Door2.DOFade(1, 3);
                m_IceBox.raycastTarget = false;
                m_GetM5Door2.raycastTarget = true;
            });
        }
    }
    public void RemoveM5Curtain()
    {
        // Unlike BreakM5Box, this also tests its own flag, so the sequence plays only if
        // RemoveM5Curtain is saved before the call.
        if (GameDataManager.GetOpreationData("RemoveM5Curtain") && GameDataManager.GetOpreationData("SetM5Mirrow2") && GameDataManager.GetOpreationData("SetM5Mirrow1") && GameDataManager.GetOpreationData("BreakM5Box"))
        {
            m_Lights[0].Show();
            m_Lights[1].Show();
            m_Lights[2].Show().OnComplete(() =>
            {
                m_Lights[0].DOFade(0, 3);
                m_Lights[1].DOFade(0, 3);
                m_Lights[2].DOFade(0, 3);
                m_IceBox.DOFade(0, 3);
                m_GetM5Door2.DOFade(1, 3);
                m_IceBox.raycastTarget = false;
                m_GetM5Door2.raycastTarget = true;
            });
        }
    }
    public void Btn_SetMirrow2()
    {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if(Bag.IsSelect("M5Mirrow2"))
        {
            GameDataManager.SaveOperationData("SetM5Mirrow2");
            Bag.UseItem(true);
            m_SetMirrowTriggers[1].raycastTarget = false;
            m_Mirrows[1].Show();
            // Placing this mirror last plays the same reveal as BreakM5Box.
            if (GameDataManager.GetOpreationData("RemoveM5Curtain") && GameDataManager.GetOpreationData("SetM5Mirrow1") && GameDataManager.GetOpreationData("BreakM5Box"))
            {
                m_Lights[0].Show();
                m_Lights[1].Show();
                m_Lights[2].Show().OnComplete(() =>
                {
                    m_Lights[0].DOFade(0, 3);
                    m_Lights[1].DOFade(0, 3);
                    m_Lights[2].DOFade(0, 3);
                    m_IceBox.DOFade(0, 3);
                    m_GetM5Door2.DOFade(1, 3);
                    m_IceBox.raycastTarget = false;
                    m_GetM5Door2.raycastTarget = true;
                });
            }
        }
    }
    public void Btn_SetMirrow1()
    {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (Bag.IsSelect("M5Mirrow1"))
        {
            GameDataManager.SaveOperationData("SetM5Mirrow1");
            Bag.UseItem(true);
            m_SetMirrowTriggers[0].raycastTarget = false;
            m_Mirrows[0].Show();
            // Same check as Btn_SetMirrow2, with the mirror flags swapped.
            if (GameDataManager.GetOpreationData("RemoveM5Curtain") && GameDataManager.GetOpreationData("SetM5Mirrow2") && GameDataManager.GetOpreationData("BreakM5Box"))
            {
                m_Lights[0].Show();
                m_Lights[1].Show();
                m_Lights[2].Show().OnComplete(() =>
                {
                    m_Lights[0].DOFade(0, 3);
                    m_Lights[1].DOFade(0, 3);
                    m_Lights[2].DOFade(0, 3);
                    m_IceBox.DOFade(0, 3);
                    m_GetM5Door2.DOFade(1, 3);
                    m_IceBox.raycastTarget = false;
                    m_GetM5Door2.raycastTarget = true;
                });
            }
        }
    }

    public void SetM5Door()
    {
        MissionManager.Instance.CloseAllPop();
    }

    public void Btn_MoveBalloon()
    {
        // The balloon image's click target picks the mode: stepping along when on, or snapping to
        // x = 100 when off.
        if(m_BalloonTrans.GetComponent<Image>().raycastTarget)
        {
            // The target x is 50 + step × 50: step 0 gives 50, step 1 gives 100, step 2 gives 150.
            m_BalloonTrans.DOAnchorPosX(50 + (m_BallStep * 50), 0.5f);
            // Pre-increment, then wrap: step 2 becomes 3 % 3 = 0, so the fourth click returns the
            // balloon to x = 50.
            m_BallStep = ++m_BallStep % 3;
            UIRoot.Instance.ShowTop("2069");
        }
        else
        {
            // A zero duration places the balloon immediately.
            m_BalloonTrans.DOAnchorPosX(100, 0);
        }
    }

    public void Btn_Finish()
    {
        // The first click only starts chat 17. Every later click opens Anim5, pauses the music and
        // plays bgm5 as an effect.
        if (m_Step == 0)
            Window_Chat.ChargeStartChat("17", false);
        else
        {
            WindowManager.Instance.OpenWindow<Window_Anim>(WindowName.Window_Anim).OpenAnim("Anim5");
            SoundManager.Instance.PauseBGM();
            SoundManager.Instance.PlayEffect(SoundName.bgm5);
        }
        m_Step++;
    }
}

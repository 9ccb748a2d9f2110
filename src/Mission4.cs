/*
 * Drives one puzzle scene. Button handlers react to the selected bag item and to saved operation
 * flags: they play DOTween animations, grant or consume items, and save new flags through
 * GameDataManager. InitOperation rebuilds the scene from those flags on load, setting the same end
 * positions, scales and visibility that the handlers animate toward, so each handler and its
 * restore branch must stay in step. Several steps depend on earlier flags: the bucket needs
 * SetM4Handle before it moves, and solving the star grid reveals the edge axe. Btn_Next opens
 * Window_Anim once the next trigger has been enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission4 : MissionBase
{
    /// <summary>
    /// On/off state of each star, indexed like m_StarTriggers. Btn_StarClick joins the 11 entries
    /// into a digit string to test the solution. The state lives only in this field and is not
    /// restored by InitOperation.
    /// </summary>
    int[] m_StarValues = new int[11];

    public Image m_HitSawTrigger;
    public Image m_HandleMask;
    public Image m_StoneImage;
    public Image m_PineappleImage;
    public Image m_Paper1Image;
    public Image m_Paper2Image;
    public Image m_CobNetImage;
    public Image m_FairyImage;
    public Image m_RainbowImage;
    public Image m_KeyImage;

    public Image[] m_StarTriggers;
    public Image m_EdgeAxeTrigger, m_EdgeAxeImage;

    public Image m_NextTrigger, m_NextCursor;

    public Image m_SawFloating;
    public RectTransform m_SawTrans;
    public RectTransform m_BucketTrans, m_CarTrans;
    /// <summary>
    /// Kept so Btn_BucketDown can ignore clicks while a dip is still playing, and so the step
    /// callback can clear itself.
    /// </summary>
    Tweener m_BucketTweener;

    public override void Init(MissionName Name)
    {
        base.Init(Name);
        Window_Chat.ChargeStartChat("7", true);
    }
    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlayBGM(SoundName.bgm3);
        GameAnalysis.SetUserLevel(7);
    }
    public override void InitOperation()
    {
        base.InitOperation();
        // The saw area is restored only when both the stone and the hit are saved. The saw is then
        // hidden if it was taken, or else left clickable at (-280, -130), the spot Btn_HitSaw
        // tweens it to.
        if (GameDataManager.GetOpreationData("SetM4Stone") && GameDataManager.GetOpreationData("HitM4Saw"))
        {
            m_StoneImage.enabled = m_SawFloating.enabled = false;
            if (GameDataManager.GetOpreationData("GetM4Saw"))
            {
                m_SawTrans.GetComponent<Image>().enabled = false;
            }
            else
            {
                m_SawTrans.GetComponent<Image>().raycastTarget = true;
                m_SawTrans.anchoredPosition = new Vector2(-280, -130);
            }

            if (GameDataManager.GetOpreationData("ApartM4Seesaw"))
            {
                m_HitSawTrigger.InVisiable(false);
            }
        }
        
        if (GameDataManager.GetOpreationData("SetM4Handle"))
        {
            m_HandleMask.InVisiable();
            // The pineapple shows only while it sits in the bucket, that is, set but with Paper2
            // not yet taken; Btn_BucketDown swaps it for the paper.
            if (GameDataManager.GetOpreationData("SetM4Pineapple") && !GameDataManager.GetOpreationData("GetM4Paper2"))
            {
                m_PineappleImage.Visiable();
            }
        }
        if (GameDataManager.GetOpreationData("RemoveM4CarBrake"))
        {
            // Same end position and 0.6 scale as the RemoveM4CarBrake tweens, applied without
            // animation.
            m_CarTrans.anchoredPosition = new Vector2(16, 79);
            m_CarTrans.localScale = new Vector3(0.6F, 0.6F, 0.6F);
            m_CobNetImage.enabled = false;
        }
        // The fairy, the full rainbow and the key stay only until the key is collected.
        if (GameDataManager.GetOpreationData("SetM4Apple") && !GameDataManager.GetOpreationData("GetM4Key"))
        {
            m_FairyImage.Visiable();
            m_RainbowImage.fillAmount = 1;
            m_KeyImage.Visiable(true);
        }

        if (GameDataManager.GetOpreationData("CompleteM4Stars"))
        {
            // Once solved, the stars stay locked and the first seven are shown, matching the
            // winning pattern 11111110000 checked in Btn_StarClick.
            for (int i = 0; i < m_StarTriggers.Length; i++)
            {
                m_StarTriggers[i].raycastTarget = false;
            }
            for (int i = 0; i < 7; i++)
            {
                m_StarTriggers[i].Visiable();
            }
            if(!GameDataManager.GetOpreationData("GetM4EdgeAxe"))
            {
                m_EdgeAxeImage.Visiable();
                m_EdgeAxeTrigger.Visiable(true);
            }
        }
        // The next cursor needs both balloon flags. FireM4Balloon and OpenM4Balloon each enable it
        // live when the other flag is already saved.
        if(GameDataManager.GetOpreationData("FireM4Balloon") && GameDataManager.GetOpreationData("OpenM4Balloon"))
        {
            m_NextCursor.Visiable();
            m_NextTrigger.raycastTarget = true;
        }
    }
    public void Btn_HitSaw()
    {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Using the screw is checked before the hit flag, so it works whether or not the saw was
        // already hit.
        if (Bag.IsSelect("M4Screw"))
        {
            Bag.GetItem(GameDataManager.GetItemInfo("M4Seesaw"), true, true);
            Bag.UseItem(true);
            GameDataManager.SaveOperationData("ApartM4Seesaw");
            m_HitSawTrigger.Hide(false);
            return;
        }
        if (GameDataManager.GetOpreationData("HitM4Saw"))
        {
            UIRoot.Instance.ShowTop("2054");
            return;
        }
        // On the first hit the flag is saved before the tweens start, so a second click during the
        // animation takes the message branch instead of replaying it.
        GameDataManager.SaveOperationData("HitM4Saw");
        m_HitSawTrigger.rectTransform.DORotate(new Vector3(0, 0, 15), 0.1F);
        m_StoneImage.rectTransform.DOAnchorPos(new Vector2(-355, 329), 0.25f);
        // The saw starts 0.15 s later, slides for 1 s to (-280, -130) and spins a full turn.
        m_SawTrans.DOAnchorPos(new Vector2(-280, -130), 1).SetDelay(0.15f);
        m_SawTrans.DORotate(new Vector3(0, 0, -360), 1).SetDelay(0.15f);

        // The saw is made clickable immediately, so Btn_GetSaw can fire while the saw is still
        // sliding.
        m_SawTrans.GetComponent<Image>().raycastTarget = true;
    }
    public void Btn_GetSaw()
    {
        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo("M4Saw"), true, true);
        // GetM4Saw is what InitOperation uses to keep the saw image hidden on reload.
        GameDataManager.SaveOperationData("GetM4Saw");
        m_SawTrans.GetComponent<Image>().Hide(false);
    }
    public void Btn_BucketDown()
    {
        // Before the handle is fitted, a click only tries to fit it from the bag. Afterwards, a
        // click lowers the bucket.
        if (GameDataManager.GetOpreationData("SetM4Handle"))
        {
            if ((m_BucketTweener != null && m_BucketTweener.IsPlaying()))
            {
                return;
            }
            // Two yoyo loops of 0.5 s each: down to y = -70, then back to the start, 1 s in all.
            m_BucketTweener = m_BucketTrans.DOAnchorPosY(-70, 0.5f).SetLoops(2, LoopType.Yoyo);
            // The step callback runs after the first loop, with the bucket at the bottom. It then
            // removes itself so the return trip does not repeat it.
            m_BucketTweener.OnStepComplete(() =>
            {
                // A pineapple waiting in the bucket takes priority and becomes Paper2. Only
                // otherwise does Paper1 appear, and only if it has not been taken.
                if (GameDataManager.GetOpreationData("SetM4Pineapple") && !GameDataManager.GetOpreationData("GetM4Paper2"))
                {
                    m_Paper2Image.Visiable();
                    m_PineappleImage.InVisiable();
                }
                else if(!GameDataManager.GetOpreationData("GetM4Paper1"))
                {
                    m_Paper1Image.Visiable();
                }
                m_BucketTweener.OnStepComplete(null);
            });
        }
        else
        {
            Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            if (Bag.IsSelect("M4Handle"))
            {
                GameDataManager.SaveOperationData("SetM4Handle");
                Bag.UseItem(true);
                m_HandleMask.Hide();
            }
            else
            {
                UIRoot.Instance.ShowTop("2064");
            }
        }
    }
    public void Btn_BucketClick()
    {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (Bag.IsSelect("M4Pineapple"))
        {
            GameDataManager.SaveOperationData("SetM4Pineapple");
            Bag.UseItem(true);
            m_PineappleImage.Show();
        }
        else
        {
            // A paper can be picked up only while its image is showing (alpha not 0), so the
            // bucket must have been lowered first. Both checks run, so one click can collect both
            // papers.
            if (GameDataManager.GetOpreationData("SetM4Pineapple") && !GameDataManager.GetOpreationData("GetM4Paper2") && m_Paper2Image.color.a != 0)
            {
                Bag.GetItem(GameDataManager.GetItemInfo("M4Paper2"), true, true);
                GameDataManager.SaveOperationData("GetM4Paper2");
                m_Paper2Image.Hide();
            }
            if (!GameDataManager.GetOpreationData("GetM4Paper1") && m_Paper1Image.color.a != 0)
            {
                Bag.GetItem(GameDataManager.GetItemInfo("M4Paper1"), true, true);
                GameDataManager.SaveOperationData("GetM4Paper1");
                m_Paper1Image.Hide();
            }
        }
    }
    public void RemoveM4CarBrake()
    {
        // The car moves to the same target InitOperation restores. The cob net's hide starts 0.8 s
        // in, near the end of the 1 s move.
        m_CarTrans.DOAnchorPos(new Vector2(16, 79), 1).SetEase(Ease.InQuart);
        m_CarTrans.DOScale(new Vector3(0.6F, 0.6F, 0.6F), 1).SetEase(Ease.InQuart);
        m_CobNetImage.Hide().SetDelay(0.8f);
    }
    public void SetM4Apple()
    {
        m_FairyImage.Show();
        m_RainbowImage.DOFillAmount(1, 1);
        // The key appears 0.75 s in, while the 1 s rainbow fill is still running.
        m_KeyImage.Show(true).SetDelay(0.75f);

        Window_Chat.ChargeStartChat("25", true);
    }
    public void FireM4Balloon()
    {
        // Only the other balloon flag is checked here, so the cursor appears from whichever of the
        // two handlers runs after the other flag is saved.
        if (GameDataManager.GetOpreationData("OpenM4Balloon"))
        {
            m_NextTrigger.raycastTarget = true;
            m_NextCursor.Show();
        }
    }
    public void OpenM4Balloon()
    {
        if (GameDataManager.GetOpreationData("FireM4Balloon"))
        {
            m_NextTrigger.raycastTarget = true;
            m_NextCursor.Show();
        }
    }

    public void Btn_StarClick(int index)
    {
        // Each click toggles one star between 1 and 0, showing or hiding it.
        if (m_StarValues[index] == 1)
        {
            m_StarValues[index] = 0;
            m_StarTriggers[index].Hide();
        }
        else
        {
            m_StarValues[index] = 1;
            m_StarTriggers[index].Show();
        }
        // Concatenates the 11 digits in index order. For example, stars 0–6 on and 7–10 off give
        // 11111110000, the only accepted pattern.
        string pattern = string.Empty;
        for (int i = 0; i < m_StarValues.Length; i++)
        {
            pattern += m_StarValues[i];
        }
        if (pattern == "11111110000")
        {
            GameDataManager.SaveOperationData("CompleteM4Stars");
            // Once solved, every star is locked so the pattern can no longer change, and the edge
            // axe appears.
            for (int i = 0; i < m_StarTriggers.Length; i++)
            {
                m_StarTriggers[i].raycastTarget = false;
            }
            m_EdgeAxeTrigger.Visiable(true);
            m_EdgeAxeImage.Visiable();
        }
    }
    public void Btn_GetCoin()
    {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // The grant is skipped while the bag already holds a coin, so repeated clicks do not stack
        // duplicates.
        if (Bag.HasItem("M4Coin"))
        {
            return;
        }
        Bag.GetItem(GameDataManager.GetItemInfo("M4Coin"), true, true);
    }

    public void Btn_Next()
    {
        WindowManager.Instance.OpenWindow<Window_Anim>(WindowName.Window_Anim).OpenAnim("Anim2");
    }

}

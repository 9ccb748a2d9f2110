/*
 * Drives the second mission scene's looping background tweens and its one-off puzzle animations.
 * Init builds the biscuit and windmill loops paused; saved flags, checked in Init and every frame
 * in Update, or a later SetM2Button call start them through DOTween's target shortcuts. The
 * remaining methods animate the knife, bucket, rope and bird food, and Btn_Next hands control to
 * GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission2 : MissionBase
{
    public Image m_KnifeImage;  //小刀图片
    public Image m_RopeDown;  //M2 棒棒糖绳子
    public Image m_DropTrigger;  //M2 放正桶按钮
    public RectTransform m_BucketTrans;  //滑轮下桶 M2Bucket
    public RectTransform m_BirdTrans;  //鸟食 Food
    public RectTransform[] m_BiscuitTrans;  //饼干 
    public RectTransform m_WindowMillTrans;  //M2 风车


    public override void Init(MissionName Name)
    {
        base.Init(Name);

        for (int i = 0; i < m_BiscuitTrans.Length; i++)
        {
            // Each biscuit slides to X 413 over 10 s, forever, with biscuit i starting i seconds
            // late so they trail each other. AutoKill off plus Pause keeps the tween alive and
            // stopped until DOPlayForward finds it by its target.
            m_BiscuitTrans[i].DOAnchorPosX(413, 10).SetLoops(-1).SetDelay(i).SetAutoKill(false).SetEase(Ease.Linear).Pause();
            // Integer Random.Range excludes the upper bound, so each spin takes 2 or 3 s and the
            // biscuits turn at different speeds.
            m_BiscuitTrans[i].DORotate(new Vector3(0, 0, -360), Random.Range(2, 4), RotateMode.FastBeyond360).SetLoops(-1).SetAutoKill(false).SetEase(Ease.Linear).Pause();
        }

        // A saved SetM2Button flag restarts the biscuits on re-entry, as SetM2Button does live.
        if (GameDataManager.GetOpreationData("SetM2Button"))
        {
            for (int i = 0; i < m_BiscuitTrans.Length; i++)
            {
                m_BiscuitTrans[i].DOPlayForward();
            }
        }

        // Built paused like the biscuits; Update starts it once OpenM2WindMill is saved.
        m_WindowMillTrans.DORotate(new Vector3(0, 0, -360), 3).SetLoops(-1).SetAutoKill(false).SetEase(Ease.Linear).Pause();

        // The intro animation plays only until WatchChat4 has been saved.
        if (!GameDataManager.GetOpreationData("WatchChat4"))
        {
            WindowManager.Instance.OpenWindow<Window_Anim>(WindowName.Window_Anim).OpenAnim("Anim1");
        }
    }

    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlayBGM(SoundName.bgm2);
        GameAnalysis.SetUserLevel(4);
    }

    private void Update()
    {
        //M2死亡后再次进入 场景状态动画
        if (GameDataManager.GetOpreationData("OpenM2WindMill"))  //打开风车
        {
            // Checked every frame, so the windmill starts as soon as the flag is saved, not only
            // on entering the scene.
            m_WindowMillTrans.DOPlayForward();
        }
    }

    /// <summary>
    /// 切断棒棒糖绳子
    /// </summary>
    public void PreCutM2Rope()
    {
        m_KnifeImage.Visiable();
        m_KnifeImage.rectTransform.DOAnchorPosX(402, 0.5f).OnComplete
            (
                delegate
                {
                    m_KnifeImage.Hide();
                }
            );
    }

    /// <summary>
    /// 放正桶
    /// </summary>
    public void PreDropM2Bucket()
    {
        // Disabling raycasts stops the button from starting the tween again.
        m_DropTrigger.raycastTarget = false;
        // Two Yoyo loops grow the bucket to 87 by 250 over 1 s and shrink it back, so it ends at
        // its starting size.
        m_BucketTrans.DOSizeDelta(new Vector2(87, 250), 1).SetLoops(2, LoopType.Yoyo);
    }

    //设置M2棒棒糖
	public void SetM2Lollipop()
	{
        //进入需要继续动画
        m_RopeDown.fillAmount = 0f;
        // Fill is reset to 0 first so the rope always redraws from empty: 1 s wait, then 1 s to
        // fill.
        m_RopeDown.DOFillAmount(1, 1).SetDelay(1);
	}

    //设置M2鸟食
    public void SetM2BirdFood()
    {
        //进入需要继续动画
        m_BirdTrans.anchoredPosition = new Vector2(440, 283.5f);
        // Snapping to the start first lets the drop replay from the same place on every call.
        m_BirdTrans.DOAnchorPos(new Vector2(157, 21.5f), 0.5f).SetDelay(1);
    }

    //设置M2饼干
    public void SetM2Button()
    {
        //进入需要继续动画
        for (int i = 0; i < m_BiscuitTrans.Length; i++)
        {
            m_BiscuitTrans[i].DOPlayForward();
        }
    }

    /// <summary>
    /// Mission2进入Mission3
    /// </summary>
    public void Btn_Next()
    {
        GameManager.Instance.GoTo(2, true);
    }
}

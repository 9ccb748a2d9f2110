/*
 * Runs the first mission. Init shows the next-mission arrow when the door and all-stones flags are
 * both set, replaces each "M1Knife2" bag entry with "M1Knife", and starts the opening chat. Other
 * methods use up or delete bag items once every related flag is saved. Btn_Next advances only
 * after all stones are placed; otherwise it shows one of two hints, depending on whether all three
 * stones have been collected.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Mission1 : MissionBase{

    public Image m_NextMissionCursor;
    public Image m_SetDoorHandImage;
    public Image m_ShovelImage;
    public override void Init(MissionName Name) {
        base.Init(Name);
        //門已開且石頭已放置則顯示箭頭
        if (GameDataManager.GetOpreationData("OpenM1Door") && GameDataManager.GetOpreationData("SetM1AllStones")) {
            m_NextMissionCursor.Visiable();
        }
        //刪小刀假
        for (int i = 0; i < GameDataManager.m_BagData.Count; i++) {
            if (GameDataManager.m_BagData[i] == "M1Knife2") {
                Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
                bag.GetItem(GameDataManager.GetItemInfo("M1Knife"),false,true);
                //刪除贗品
                bag.DeleteItem("M1Knife2");
            }
        }
        Window_Chat.ChargeStartChat("1");
    }
    public override void Open() {
        base.Open();
        SoundManager.Instance.PlayBGM(SoundName.bgm1);
        GameAnalysis.SetUserLevel(1);
    }
    public void PreSetM1DoorHand()
    {
        m_SetDoorHandImage.Show();
    }
    /// <summary>
    /// Uses up the selected bag item only if the turnip was already cut, mirroring the check in
    /// M1Turnip.
    /// </summary>
    public void CutM1Brand() {
        if (GameDataManager.GetOpreationData("CutM1Turnip")) {
            WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).UseItem();
        }
    }
    public void CleanM1Dish1() {
        DeleteRag();
    }
    public void CleanM1Dish2() {
        DeleteRag();
    }
    public void CleanM1Dish3() {
        DeleteRag();
    }
    public void CleanM1Dish4() {
        DeleteRag();
    }
    private void DeleteRag() {
        // The non-short-circuit & reads all four flags. The rag is deleted only once every dish is
        // saved as cleaned, whichever of the four dish methods runs last.
        if (GameDataManager.GetOpreationData("CleanM1Dish1") & GameDataManager.GetOpreationData("CleanM1Dish2") & GameDataManager.GetOpreationData("CleanM1Dish3") & GameDataManager.GetOpreationData("CleanM1Dish4")) {
            WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).DeleteItem("M1Rag");
        }
    }
    public void PreShovelM1Earth()
    {
        m_ShovelImage.Visiable();
        // Moves the shovel and then tilts it 10 degrees, each step over 0.5 s and in that order.
        Sequence shovelSequence = DOTween.Sequence();
        shovelSequence.Append(m_ShovelImage.rectTransform.DOAnchorPos(new Vector2( -137,-98), 0.5f));
        shovelSequence.Append(m_ShovelImage.rectTransform.DORotate(new Vector3(0,0,10),0.5f));
        shovelSequence.Append(m_ShovelImage.Hide());
    }
    public void OpenM1Door() {
        //最後一個石頭拿出時開啟
        if (GameDataManager.GetOpreationData("SetM1AllStones")) {
            //開啟動畫箭頭
            m_NextMissionCursor.Show();
        }
    }

    public void Btn_Next()
    {
        if (GameDataManager.GetOpreationData("SetM1AllStones"))
        {
            GameManager.Instance.GoTo(1);
            GameDataManager.SaveSetting("Mission1Finish", "1");
        }
        else if((GameDataManager.GetOpreationData("GetM1StoneBlue") && GameDataManager.GetOpreationData("GetM1StoneGreen") && GameDataManager.GetOpreationData("GetM1StoneRed")))
        {
            UIRoot.Instance.ShowTop("2051");
        }
        else
        {
            UIRoot.Instance.ShowTop("2045");
        }
    }
}

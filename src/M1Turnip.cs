/*
 * Using the selected knife on the turnip adds a slice to the bag, saves the cut flag and closes
 * this popup as deleted.
 */
using UnityEngine;

public class M1Turnip : BagPopBase {
	public void Btn_TurnipClick()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        
        if (bag.IsSelect("M1Knife"))
        {
            //拿出蘿蔔片
            ItemInfo itmeInfo = GameDataManager.GetItemInfo("M1TurnipSlice");
            bag.GetItem(itmeInfo,true,true);
            GameDataManager.SaveOperationData("CutM1Turnip");
            // The knife is used up only once both cuts are done, matching Mission1.CutM1Brand.
            if (GameDataManager.GetOpreationData("CutM1Brand"))
            {
                bag.UseItem();
            }
            m_IsDelete = true;
            MissionManager.Instance.ClosePop();
        }
    }
}

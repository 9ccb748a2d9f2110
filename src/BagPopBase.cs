using UnityEngine;

/// <summary>
/// Pop opened from a bag item (MissionManager.OpenBagPop). It keeps the item name from Init and,
/// on close, lets the bag deselect that item. MissionManager destroys it on close when m_IsDelete
/// is set, instead of only hiding it.
/// </summary>
public class BagPopBase : PopBase {

    //關閉時刪除
    public bool m_IsDelete;

    //開啟此子窗的背包道具
    protected string m_ItemName;

    /// <summary>
    /// paramters[0] is the bag item's name; a call without parameters keeps the name already set.
    /// </summary>
    public override void Init(params string[] paramters) {
        base.Init(paramters);
        if (paramters != null && paramters.Length > 0) {
            m_ItemName = paramters[0];
        }
    }

    public override void Close() {
        base.Close();
        //通知背包取消選擇
        if (!string.IsNullOrEmpty(m_ItemName)) {
            Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            if (bag != null) {
                bag.CloseBagPop(m_ItemName);
            }
        }
    }
}

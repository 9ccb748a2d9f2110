using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Jigsaw lock: opens when every part is complete. With m_NeedSetAll a part stays out of the
/// puzzle until it is placed from the bag (Btn_SetPart, with the bag item named after the part),
/// which saves "Set" + this object's name + the part's name, the flag JigsawPart.Init reads.
/// </summary>
public class LockJigsawBase : LockBase
{
    public bool m_NeedSetAll;
    public JigsawPart[] m_Parts;

    public override void Init(params string[] paramters)
    {
        // Parts restore their saved place and completion first, so the open state can use them.
        InitParts(m_Parts);
        base.Init(paramters);
    }

    /// <summary>
    /// Opened state: every part sits on its place and no longer takes drags.
    /// </summary>
    protected override void OpenInit()
    {
        base.OpenInit();
        for (int i = 0; i < m_Parts.Length; i++)
        {
            m_Parts[i].m_Trigger.rectTransform.anchoredPosition = m_Parts[i].m_RegionPos;
            m_Parts[i].m_Trigger.raycastTarget = false;
        }
    }

    /// <summary>
    /// 放置背包中的拼圖
    /// </summary>
    public void Btn_SetPart()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        for (int i = 0; i < m_Parts.Length; i++)
        {
            if (bag.IsSelect(m_Parts[i].gameObject.name))
            {
                // Same key as JigsawPart: controller name + part name.
                GameDataManager.SaveOperationData("Set" + gameObject.name + m_Parts[i].gameObject.name);
                bag.UseItem();
                m_Parts[i].m_Trigger.Show(true);
                return;
            }
        }
    }

    /// <summary>
    /// Called by a part after each drop, once it has judged itself.
    /// </summary>
    public void ChargeCorrect()
    {
        if (GameDataManager.GetOpreationData(m_OpreationName))
        {
            return;
        }
        for (int i = 0; i < m_Parts.Length; i++)
        {
            if (!m_Parts[i].m_Complete)
            {
                return;
            }
        }
        //拼圖完成解鎖
        LockOpen();
    }
}

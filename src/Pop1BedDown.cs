/*
 * Popup where the selected broom is used under the bed. Placing it saves a flag, slides the broom
 * down and disables the trigger.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class Pop1BedDown : PopBase {

    public Image m_Trigger;
    public RectTransform m_BroomTrans;

    public override void Init(params string[] paramters) {
        // Restores the placed-broom pose without animation, but only while the knife has not been
        // collected.
        if (!GameDataManager.GetOpreationData("GetM1Knife") && GameDataManager.GetOpreationData("SetM1Broom")) {
            m_Trigger.raycastTarget = false;
            m_BroomTrans.anchoredPosition = new Vector2(m_BroomTrans.anchoredPosition.x, -45);
        }
    }
    public void Btn_SetBroom() {
        if (WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).IsSelect("M1Broom")) {
            WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).UseItem();
            GameDataManager.SaveOperationData("SetM1Broom");
            m_BroomTrans.DOAnchorPosY(-45, 0.5f);
            m_Trigger.raycastTarget = false;
        } else {
            // Once the knife is collected, a wrong click shows no message.
            if (!GameDataManager.GetOpreationData("GetM1Knife")) {
                UIRoot.Instance.ShowTop("2011");
            }
        }
    }
}

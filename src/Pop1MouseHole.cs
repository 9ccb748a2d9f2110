/*
 * Controls the mouse-hole popup, where a trap is placed and a key collected. Both steps are saved
 * as operation flags and mirrored in two bools. Init rebuilds the images from those flags, and
 * Close reveals the key behind the board once the trap has been placed. Btn_SetMouseTrip needs the
 * trap selected in the bag, and Btn_GetKey moves the key into the bag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

/// <summary>
/// 鼠洞
/// </summary>
public class Pop1MouseHole : PopBase
{
    public Image m_SetTrigger;  //放捕鼠器按钮
    public Image m_SetMouseTripImage;  //木板上的捕鼠器 
    public Image m_BrandImage;  //木板 M1Brand
    public Image m_KeyImage;  //钥匙 M1Key
    private bool m_SetMouseTrip;  //放过捕鼠器
    private bool m_GetKey;  //拿过钥匙
    public override void Init(params string[] paramters)
    {
        m_SetMouseTrip = GameDataManager.GetOpreationData("SetM1MouseTrap");
        m_GetKey = GameDataManager.GetOpreationData("GetM1Key");

        // If the trap is placed but the key not taken, Init shows the key, hides the board and
        // blocks the trap trigger. Once the key is taken, it sets only the trap image.
        if (m_SetMouseTrip)
        {
            m_SetMouseTripImage.Visiable();
            if (m_GetKey)
            {
                return;
            }
            m_KeyImage.Visiable(true);
            m_BrandImage.InVisiable(false);
            m_SetTrigger.raycastTarget = false;
        }
    }

    public override void Close()
    {
        base.Close();

        // Close acts only when the trap is set, the key is not taken and the key image does not
        // yet take raycasts. Placing the trap therefore shows the board, and the key behind it is
        // revealed as the popup closes.
        if (m_GetKey)
        {
            return;
        }
        if (m_KeyImage.raycastTarget)
        {
            return;
        }
        if (m_SetMouseTrip)
        {
            m_KeyImage.Visiable(true);
            m_BrandImage.InVisiable();
        }
    }

    /// <summary>
    /// 放陷阱
    /// </summary>
    public void Btn_SetMouseTrip()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Any other selection shows top message 2020 instead.
        if (bag.IsSelect("M1MouseTrap"))
        {
            GameDataManager.SaveOperationData("SetM1MouseTrap");
            m_SetMouseTrip = true;
            bag.UseItem(true);
            m_SetMouseTripImage.Show();
            m_BrandImage.Show();
            // Blocking the trigger prevents a second placement.
            m_SetTrigger.raycastTarget = false;
            Window_Chat.ChargeStartChat("21", true);
        }
        else
        {
            UIRoot.Instance.ShowTop("2020");
        }
    }

    /// <summary>
    /// 获取钥匙
    /// </summary>
    public void Btn_GetKey()
    {
        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo("M1Key"), true, true);
        GameDataManager.SaveOperationData("GetM1Key");
        m_KeyImage.Hide(false);
        // Setting m_GetKey makes Close leave the images alone.
        m_GetKey = true;
    }

    /// <summary>
    /// Not started anywhere; it would reveal the key five seconds after being run.
    /// </summary>
    private IEnumerator WaitForMouse()
    {
        yield return new WaitForSeconds(5);
        m_KeyImage.Visiable(true);
        m_BrandImage.InVisiable();
    }
}

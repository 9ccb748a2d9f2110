/*
 * Fills a tip entry with its picture and name, showing a gold cost only when the overload with a
 * number is used, and activates the entry. UnLockTip later hides the cost while the name and
 * picture stay.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipItem : MonoBehaviour
{
    public Image m_Image;
    public Image m_GoldBg;
    public Text m_ConsumeText;
    public Text m_NameText;
    public Button m_Button;

    private string m_NameID;

    public void InitTip(Sprite Sprite, string NameID)
    {
        m_NameID = NameID;
        m_Image.sprite = Sprite;
        m_ConsumeText.text = string.Empty;
        m_NameText.SetText(NameID);
        m_GoldBg.enabled = m_ConsumeText.enabled = false;
        gameObject.SetActive(true);
    }

    public void InitTip(Sprite Sprite, string NameID, int Num)
    {
        m_NameID = NameID;
        m_Image.sprite = Sprite;
        m_ConsumeText.text = Num.ToString();
        m_NameText.SetText(NameID);
        m_GoldBg.enabled = m_ConsumeText.enabled = true;
        gameObject.SetActive(true);
    }

    public void RefershName()
    {
        // Reapplies the stored NameID through SetText, as InitTip did.
        m_NameText.SetText(m_NameID);
    }

    public void UnLockTip()
    {
        m_GoldBg.enabled = m_ConsumeText.enabled = false;
    }
}

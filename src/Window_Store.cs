/*
 * Runs the store window. Open picks the free or gold layout, shows the current gold, and shows or
 * hides the appraise, free-gold and remove-ad entries from saved flags. Each StoreItem reports
 * purchases to BuyPuoductCall, which passes the result to StoreFactory and records promotion buys.
 * The free-gold and appraise buttons grant 1 gold directly when IsBuyFree is set; otherwise they
 * open a Window_CW confirmation that grants it.
 */
using Norvario.SDK;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Window_Store : WindowBase
{

    public Text m_TitleText;
    public Text m_GoldCount;
    public Text m_BtnAppraiseText;
    public Text m_BtnFreeGoldText;

    public RectTransform m_MaskTrans;
    public GameObject m_ProductRemoveAd;
    public GameObject m_ProductPromotion;
    public GameObject m_AppraiseGo;
    public GameObject m_FreeGoldBtn;
    public GameObject m_FreeGo;
    public GameObject m_GoldGo;
    public GameObject m_FreeAppraiseGo;
    int m_NowLanguage;

    string[] m_ProductIDs;
    float m_TimeLeft;

    public StoreItem[] m_StoreItems;

    public Text m_RemovAdText;
    public override void Init(WindowName Name)
    {
        base.Init(Name);

        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        // Every item reports back here, so all purchase results are handled in one place.
        for (int i = 0; i < m_StoreItems.Length; i++)
        {
            m_StoreItems[i].OnBuyCallBack = new Action<bool, StoreItem>(BuyPuoductCall);
        }



    }

    public override void Open()
    {
        base.Open();
        if (IAPManager.IAPtype == IAPTYPE.Free)
        {
            m_FreeGo.SetActive(true);
            m_GoldGo.SetActive(false);
        }
        else
        {
            m_FreeGo.SetActive(false);
            m_GoldGo.SetActive(true);
        }

        m_GoldCount.text = GameDataManager.Gold.ToString();
        RefreshLanguage();
        // The appraise entries appear only after the first mission is finished and before the
        // player has appraised.
        if (GameDataManager.GetSetttingData("Mission1Finish", false) && !GameDataManager.IsAppraise)
        {
            m_AppraiseGo.SetActive(true);
            m_FreeAppraiseGo.SetActive(true);
        }
        else
        {
            m_AppraiseGo.SetActive(false);
            m_FreeAppraiseGo.SetActive(false);
        }

        UpdateFreeGoldBtn();

        if (GameDataManager.IsBuyAd)
        {
            m_RemovAdText.SetActive(false);
        }
        else
        {
            m_RemovAdText.SetActive(true);
        }
    }

    public void UpdateFreeGoldBtn()
    {
        int count = 5;
        // Hidden once AdCount goes past 5: at 5 the button still shows, at 6 it is hidden.
        if (GameDataManager.AdCount > count)
        {
            m_FreeGoldBtn.SetActive(false);
        }
        else
        {
            m_FreeGoldBtn.SetActive(true);
        }
    }

    void RefreshLanguage()
    {
        // m_NowLanguage starts at 0, so the first Open relabels unless the stored language is 0.
        if (m_NowLanguage == GameDataManager.Language)
        {
            return;
        }
        m_TitleText.SetText(TextID.StoreTitle);
        m_BtnFreeGoldText.SetText(TextID.BtnFreeGold);
        m_BtnAppraiseText.SetText(TextID.BtnAppraise);
        m_NowLanguage = GameDataManager.Language;
    }

    void BuyPuoductCall(bool isSuss, StoreItem storeItem)
    {
        if (isSuss)
        {
            // Every successful purchase sets IsBuyAd and hides the remove-ad text before the
            // item's grant is handled.
            GameDataManager.IsBuyAd = true;
            m_RemovAdText.SetActive(false);
            IAPItem iapitem = storeItem.iapItem;
            StoreFactory.UpdateData(new IAPResult().Create(iapitem));
            // The grant count picks the branch: below 0 logs an error, 0 shows the remove-ad
            // message, and above 0 may mark a promotion.
            int num = IAPManager.Instance.GetBuyNumByID(iapitem.ID);
            if (num < 0)
            {
                Debug.LogError("------内购错误-------");
            }
            else if (num == 0)
            {
                UIRoot.Instance.ShowFloatingText(TextID.BtnRemoveAd);
            }
            else if (num > 0)
            {
                // "giftcoin2" also contains "gift", so that product saves both BuyPromotion and
                // BuyPromotion2; each marked item is hidden.
                if (iapitem.Product_ID.Contains("gift"))
                {
                    GameDataManager.SaveSetting("BuyPromotion", "1");
                    storeItem.gameObject.SetActive(false);
                }
                if (iapitem.Product_ID.Contains("giftcoin2"))
                {
                    GameDataManager.SaveSetting("BuyPromotion2", "1");
                    storeItem.gameObject.SetActive(false);
                }
                var newid = num;
                Debug.Log("------购买成功-------" + newid);

            }

        }
        else
        {
            Debug.LogError("购买失败!");
        }
    }

    StoreItem GetItemObjByID(int ID)
    {
        for (int i = 0; i < m_StoreItems.Length; i++)
        {
            if (m_StoreItems[i].m_ID == ID)
            {
                return m_StoreItems[i];
            }
        }
        return null;
    }
    public void Btn_FreeGold()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // The ad cap applies only to paid IAP types: an AdCount above 20 opens the ad-limit
        // message and grants nothing.
        if (IAPManager.IAPtype != IAPTYPE.Free)
        {
            int count = 20;
            if (GameDataManager.AdCount > count)
            {
                Window_CW window_CW = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
                window_CW.ShowAdEnough();
                return;
            }
        }

        // With IsBuyFree, 1 gold is granted without an ad and still counts toward AdCount;
        // otherwise the ad confirm grants it when the ad succeeds.
        if (GameManager.Instance.IsBuyFree)
        {
            GameDataManager.Gold += 1;
            GameDataManager.AdCount++;
            // Finds the store through WindowManager and refreshes its free-gold button and gold
            // label.
            Window_Store window_Store = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
            if (window_Store != null)
            {
                window_Store.UpdateFreeGoldBtn();
                window_Store.m_GoldCount.text = GameDataManager.Gold.ToString();
            }
            UIRoot.Instance.ShowFloatingText(LanguageManager.Instance.GetText(110.ToString()).Replace("[num]", 1 + ""));
        }
        else
        {
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowADConfirm(1);
        }
    }

    public void Btn_Appraise()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // With IsBuyFree, 1 gold is granted at once; otherwise the appraise confirm grants 1 gold
        // on Yes.
        if (GameManager.Instance.IsBuyFree)
        {
            GameDataManager.Gold += 1;
            GameDataManager.AdCount++;
            Window_Store window_Store = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
            if (window_Store != null)
            {
                window_Store.UpdateFreeGoldBtn();
                window_Store.m_GoldCount.text = GameDataManager.Gold.ToString();
            }
            UIRoot.Instance.ShowFloatingText(LanguageManager.Instance.GetText(110.ToString()).Replace("[num]", 1 + ""));
        }
        else
        {
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAppraiseConfirm(1);
        }
    }
}

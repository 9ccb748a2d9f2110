/*
 * Handles the link window's buttons. The main link calls AppConst.OpenLike on the free IAP type
 * and opens the like URL otherwise, while two more buttons open fixed external pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Link : WindowBase
{
    public void Btn_Link()
    {
        if (IAPManager.IAPtype == IAPTYPE.Free)
        {
            AppConst.OpenLike();
        }
        else
        {
            Application.OpenURL(AppConst.LikeUrl);
        }
    }

    public void Btn_TapTap()
    {
        Application.OpenURL("https://www.taptap.com/developer/10000");
    }

    public void Btn_Weibo()
    {
        Application.OpenURL("https://weibo.com/u/1000000000/");
    }

    public static Window_Link OpenWindow()
    {
        return WindowManager.Instance.OpenWindow<Window_Link>(WindowName.Window_Link);
    }
}

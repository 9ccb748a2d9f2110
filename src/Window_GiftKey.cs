/*
 * Redeems a gift code. Btn_Ok sends the entered code to a remote endpoint, decodes the Base64
 * reply into a GiftInfo and passes it to IapGift, which credits the purchase when num parses above
 * zero.
 */
using Norvario.SDK;
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GiftInfo
{
    public int code;
    /// <summary>
    /// The fallback instance keeps "0", which parses to zero and so counts as a failed redemption.
    /// </summary>
    public string num = "0";

}


public class Window_GiftKey : WindowBase
{
    public InputField m_InputField;
    public Text m_Text;

    public void ChangeText()
    {
    }

    public void Btn_Ok()
    {
        // The code is URL-escaped, and a null input becomes empty before it goes into the query.
        string url = string.Format("http://api.gamestudio.example/littlegametime.php?gameid={0}&exchange=yes", Uri.EscapeDataString(m_InputField.text ?? string.Empty));
        UIRoot.Instance.ShowTransLoading();
        HttpRequestManager.Instance.Request(url, (result) =>
        {
            UIRoot.Instance.CloseLoading();

            string jsonStr = "";
            // Decode and parse failures are only logged; a null result falls back to an empty
            // GiftInfo below.
            try
            {
                jsonStr = EVVANOR.Tools.Base64Decode(result);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }


            GiftInfo data = null;

            try
            {
                data = JsonUtility.FromJson<GiftInfo>(jsonStr);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            if (data == null)
            {
                data = new GiftInfo();
            }
            IapGift(data);
        });
    }



    void IapGift(GiftInfo info)
    {
        string num_str = info.num;
        int num;
        // A failed parse leaves num at 0, so "abc" and "-5" both show the failure message.
        int.TryParse(num_str, out num);
        if (num > 0)
        {
            StoreFactory.UpdateData(new IAPResult(num));
        }
        else
        {
            UIRoot.Instance.ShowFloatingText("兑换码不存在或已领取");
        }

    }

    public static Window_GiftKey OpenWindow()
    {
        return WindowManager.Instance.OpenWindow<Window_GiftKey>(WindowName.Window_GiftKey);
    }


}

/*
 * Bridges payment calls to a Java class. On Android only, the static constructor gets the current
 * activity, creates the class handle and calls its init with that activity. init then passes the
 * app id, keys and acid, and startPayAiBeiIAP starts a payment for a product ID.
 */
using UnityEngine;


public class AiBei_IAP_Android : MonoBehaviour
{

    private static AndroidJavaClass androidCall;   // 无UI调用
    static AiBei_IAP_Android()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        AndroidJavaObject activity = AndroidJavaClassMgr.Instance.GetCurrentActivity();

        androidCall = new AndroidJavaClass("com.android.android2unity.CallMethod_AiBei");

        androidCall.CallStatic("init", activity);
    }

    public static void init(string appId, string privateKey, string publicKey,string acid)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        androidCall.CallStatic("initAiBeiIAP", appId,privateKey,publicKey,acid);
    }

    public static void startPayAiBeiIAP(int productID)
    {
        androidCall.CallStatic("startPayAiBeiIAP", productID);
    }
}

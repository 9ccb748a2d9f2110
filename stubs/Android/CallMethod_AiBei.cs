// Stand-in for the Java class com.android.android2unity.CallMethod_AiBei (the AiBei billing plugin): a pay always
// answers unpaid, through UnitySendMessage to AiBeiIAP.onPayResultFail.
using UnityEngine;

namespace AndroidStandIns
{
    public static class CallMethod_AiBei
    {
        public static void init(AndroidJavaObject activity) { Debug.Log("[AiBei] init"); }

        public static void initAiBeiIAP(string appId, string privateKey, string publicKey, string acid)
        {
            Debug.Log("[AiBei] initAiBeiIAP " + appId);
        }

        public static void startPayAiBeiIAP(int productId)
        {
            Debug.Log("[AiBei] startPayAiBeiIAP " + productId + " (unpaid)");
            Engine.UnitySendMessage("AiBeiIAP", "onPayResultFail", "product " + productId + ": not paid");
        }
    }
}

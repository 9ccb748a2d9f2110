using System;
using UnityEngine;




/// <summary>
/// The static constructor creates a persistent object named AiBeiIAP; the pay SDK reports its results to
/// onPayResultSuccess/onPayResultFail on it through UnitySendMessage.
/// </summary>
public class AiBei_IAP : MonoBehaviour
{
    /// <summary>
    /// Set by BuyProduct; the result handlers call it and log.
    /// </summary>
    private static Action<bool, string> onPaySuccess;

    private static int m_productID =-1;
    static AiBei_IAP()
    {
        try
        {
            //Add Component to ensure the creation of the Instance
            var singleton = new GameObject("AiBeiIAP");

            singleton.AddComponent<AiBei_IAP>();
            DontDestroyOnLoad(singleton);

        }

        catch (UnityException)

        {
            Debug.LogWarning("It looks like you have the AiBeiIAP on a GameObject in your scene. Please remove the script from your scene.");
        }
    }

    public static void init()
    {
    }
    private void onPayResultSuccess(string resultInfo)
    {
        if (onPaySuccess != null)
            onPaySuccess(true, resultInfo);

        Debug.Log(resultInfo);
    }

    private void onPayResultFail(string resultInfo)
    {
        if (onPaySuccess != null)
            onPaySuccess(false, resultInfo);

        Debug.Log(resultInfo);
    }

    public static void BuyProduct(int productID, Action<bool, string> paySuccess)
    {
        // The result comes back to onPayResultSuccess/onPayResultFail, which hand it to paySuccess.
        m_productID = productID;
        onPaySuccess = paySuccess;
        AiBei_IAP_Android.startPayAiBeiIAP(productID);
    }
}

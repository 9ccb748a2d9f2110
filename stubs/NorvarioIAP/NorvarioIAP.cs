// Stand-in for the Norvario billing SDK (NorvarioIAP): a billing service that answers UNPAID. The answer comes on
// the main thread at the next frame, as a native store's result does. Only a test's own call may make it answer
// paid (AnswerPaid is internal, visible to the test assembly alone).
using System;

public class NorvarioIAP
{
    /// <summary>Test-only switch: when true, purchases answer paid. Nothing in the game or the host sets it.</summary>
    internal static bool AnswerPaid;

    static NorvarioIAP s_Instance;

    public static NorvarioIAP Instance
    {
        get
        {
            if (s_Instance == null) s_Instance = new NorvarioIAP();
            return s_Instance;
        }
    }

    NorvarioIAP()
    {
    }

    public static void init(string appId, string appvKey, string platpKey, string extra)
    {
        UnityEngine.Debug.Log("[NorvarioIAP] init " + appId + " " + appvKey + " " + platpKey + " " + extra);
    }

    /// <summary>Asks for a purchase; result(paid, productId) is called at the next frame.</summary>
    public void BuyProduct(string productId, string itemId, string price, string describe, Action<bool, string> result)
    {
        bool paid = AnswerPaid;
        UnityEngine.Debug.Log("[NorvarioIAP] BuyProduct " + productId + " " + itemId + " " + price + " " + describe
            + " -> " + (paid ? "paid" : "unpaid"));
        UnityEngine.Engine.s_MainThread.Enqueue(() =>
        {
            if (result != null) result(paid, productId);
        });
    }
}

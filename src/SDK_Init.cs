/*
 * Initialises the app singleton with the given canvas, sets the interstitial ad wait time, then
 * starts analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public static class SDK_Init
{
    public static void SDKInit(Canvas _canvas)
    {
        EVVANORApp.Instance.Init(_canvas);
        // Interstitial wait time: 360 seconds.
        AdManager.Instance.SetInterstitialAdWaitTime(360);

        GameAnalysis.Init();
    }
}

// Stand-in for the Java class com.norvario.sdk.AppUtils (the game's own Android helper: app info, alerts, privacy dialog).
// The dialogs are logged and answer nothing by themselves: the answer is typed in the host
// (EVVANOR AlertCallBack 1|2, EVVANOR PrivacyCall ok), as the player's tap would send it.
using UnityEngine;

namespace AndroidStandIns
{
    public class AppUtils
    {
        public const string AppVersion = "1.0.0";
        public const int VersionCode = 1;
        public const string Signature = "00:00:00:00:00:00:00:00:00:00:00:00:00:00:00:00:00:00:00:00";

        public string packageName(AndroidJavaObject activity) { return UnityPlayerActivity.PackageName; }

        public string appVer(AndroidJavaObject activity) { return AppVersion; }

        public int versionCode(AndroidJavaObject activity) { return VersionCode; }

        public string getSingInfo(AndroidJavaObject activity) { return Signature; }

        public bool IsNotificationOpen(AndroidJavaObject activity) { return false; }

        public void OpenNotificationSetting(AndroidJavaObject activity) { Debug.Log("[AppUtils] OpenNotificationSetting"); }

        public void ShowWeb(string url) { Debug.Log("[AppUtils] ShowWeb " + url); }

        public void ShowAlert(AndroidJavaObject activity, string title, string msg, string btn1, string btn2)
        {
            Debug.Log("[AppUtils] Alert: " + title + "\n" + msg + "\n[1] " + btn1 + (string.IsNullOrEmpty(btn2) ? "" : "  [2] " + btn2) +
                "\n(answer: EVVANOR AlertCallBack 1" + (string.IsNullOrEmpty(btn2) ? "" : " | EVVANOR AlertCallBack 2") + ")");
        }

        /// <summary>protocols is "name1,name2;url1,url2".</summary>
        public void ShowPrivacyDialog(string title, string content, string protocols, string btnText)
        {
            Debug.Log("[AppUtils] Privacy: " + title + "\n" + content + "\nlinks: " + protocols + "\n[" + btnText + "]" +
                "\n(answer: EVVANOR PrivacyCall ok)");
        }
    }
}

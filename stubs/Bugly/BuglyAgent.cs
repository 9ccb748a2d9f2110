// Stand-in for the Bugly crash-reporting SDK (BuglyAgent): logs what it is given.
public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable)
    {
        UnityEngine.Debug.Log("[Bugly] ConfigDebugMode " + enable);
    }

    public static void InitWithAppId(string appId)
    {
        UnityEngine.Debug.Log("[Bugly] InitWithAppId " + appId);
    }
}

// Stand-in for the Java class com.unity3d.player.UnityPlayer (Unity's Android player): the current activity.
using UnityEngine;

namespace AndroidStandIns
{
    public static class UnityPlayer
    {
        public static readonly AndroidJavaObject currentActivity = new AndroidJavaObject(UnityPlayerActivity.JavaName);
    }
}

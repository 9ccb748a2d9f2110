// Stand-in for the Java side of the game's Android build: the registry of the C# stand-ins, Java class name -> class.
using System;
using System.Collections.Generic;

namespace AndroidStandIns
{
    public static class JavaClasses
    {
        static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>
        {
            { "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
            { UnityPlayerActivity.JavaName, typeof(UnityPlayerActivity) },
            { "com.norvario.sdk.AppUtils", typeof(AppUtils) },
            { "com.norvario.toutiaoad.TT_AD", typeof(TT_AD) },
            { "com.android.android2unity.CallMethod_AiBei", typeof(CallMethod_AiBei) },
        };

        /// <summary>The stand-in for a Java class, or null when the game's build has no such class here.</summary>
        public static Type Find(string javaClassName)
        {
            Type type;
            return javaClassName != null && s_Classes.TryGetValue(javaClassName, out type) ? type : null;
        }
    }
}

// Stand-in for the Java class com.unity3d.player.UnityPlayerActivity (the game's Android activity).
namespace AndroidStandIns
{
    public class UnityPlayerActivity
    {
        public const string JavaName = "com.unity3d.player.UnityPlayerActivity";
        public const string PackageName = "com.norvario.standin";

        public string getPackageName() { return PackageName; }
    }
}

// Stand-in for the Unity engine's UnityEngine.AndroidJavaClass: a Java class by name, for its static fields and methods.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaClassMarker.Value, className) { }
    }
}

// Stand-in for the Unity engine's UnityEngine.AndroidJavaException: what a Java-side failure (no such class, no such method) throws.
using System;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }
}

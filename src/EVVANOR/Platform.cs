/*
 * Platform flags: most are constants set in the code, and one is checked at run time.
 */
namespace EVVANOR
{
    public class Platform
    {
        /// <summary>
        /// IsAndroid and IsDebug are always true, and IsEditor, IsiOS and IsWebGL always false,
        /// whatever device runs the code.
        /// </summary>
        public static bool IsAndroid
        {
            get
            {
                return true;
            }
        }
        public static bool IsEditor
        {
            get
            {
                return false;
            }
        }
        public static bool IsiOS
        {
            get
            {
                return false;
            }
        }
        public static bool IsWebGL
        {
            get
            {
                return false;
            }
        }

        public static bool IsDebug
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Unlike the constant IsAndroid, this reads Application.platform, so it is true only when
        /// the running player reports RuntimePlatform.Android.
        /// </summary>
        public static bool IsRuntimeAndroid
        {
            get
            {
                bool ret = false;
                if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
                {
                    ret = true;
                }
                return ret;
            }
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.Application and the platform enums). The platform is Android, the
// game's own; the network is reachable when the machine has an interface up other than loopback. Settings: the
// environment variables GAME_SYSTEM_LANGUAGE (a SystemLanguage name, default English), GAME_INTERNET_REACHABILITY
// (a NetworkReachability name, default the machine's state) and GAME_DATA_PATH (the persistent data folder), or
// the setters below.
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Application
    {
        static string s_DataPath;
        static SystemLanguage? s_Language;
        static NetworkReachability? s_Reachability;

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static NetworkReachability internetReachability
        {
            get
            {
                if (s_Reachability.HasValue) return s_Reachability.Value;
                string name = Environment.GetEnvironmentVariable("GAME_INTERNET_REACHABILITY");
                if (!string.IsNullOrEmpty(name)) return (NetworkReachability)Enum.Parse(typeof(NetworkReachability), name, true);
                return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        /// <summary>Stand-in only: sets the device's network state.</summary>
        public static void SetInternetReachability(NetworkReachability reachability) { s_Reachability = reachability; }

        public static bool isPlaying { get { return true; } }

        public static int targetFrameRate { get; set; }

        public static ThreadPriority backgroundLoadingPriority { get; set; }

        public static bool runInBackground { get; set; }

        public static SystemLanguage systemLanguage
        {
            get
            {
                if (s_Language.HasValue) return s_Language.Value;
                string name = Environment.GetEnvironmentVariable("GAME_SYSTEM_LANGUAGE");
                return string.IsNullOrEmpty(name) ? SystemLanguage.English : (SystemLanguage)Enum.Parse(typeof(SystemLanguage), name, true);
            }
        }

        /// <summary>Stand-in only: sets the device's language.</summary>
        public static void SetSystemLanguage(SystemLanguage language) { s_Language = language; }

        public static string persistentDataPath
        {
            get
            {
                string path = s_DataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Stand-in only: points persistentDataPath at another folder.</summary>
        public static void SetPersistentDataPath(string path)
        {
            s_DataPath = path;
            PlayerPrefs.Reload();
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
}

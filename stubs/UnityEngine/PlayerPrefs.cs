// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): kept in the file PlayerPrefs.json in persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, int> s_Ints;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, int> Ints
        {
            get
            {
                if (s_Ints == null)
                    s_Ints = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, int>();
                return s_Ints;
            }
        }

        internal static void Reload() { s_Ints = null; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Ints[key] = value;
            // Writes the file on every set, unlike Unity, which keeps changes in memory until Save
            // or quit.
            Save();
        }

        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Ints)); }
    }
}

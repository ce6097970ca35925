// Stand-in for UnityEngine.PlayerPrefs (Unity engine): keys kept in a JSON file in the
// persistent data folder, written at each change and read again at each new start.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string path { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> all
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        private static void Set(string key, string value)
        {
            all[key] = value;
            // Every change goes to disk at once here; Unity writes on Save or when the application
            // quits.
            Save();
        }

        public static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(all)); }

        public static bool HasKey(string key) { return all.ContainsKey(key); }

        public static void DeleteAll()
        {
            all.Clear();
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return all.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return all.TryGetValue(key, out string v) && v.StartsWith("f:") ? float.Parse(v.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
        }

        /// <summary>A new start reads the file again.</summary>
        internal static void HostReset() { values = null; }
    }
}

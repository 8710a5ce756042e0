// Stand-in for the Unity engine: PlayerPrefs, written through to a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store _store;

        private static string path()
        {
            return Path.Combine(Application.persistentDataPath, "playerprefs.json");
        }

        private static Store store()
        {
            if (_store == null)
            {
                _store = File.Exists(path())
                    ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path()))
                    : new Store();
            }
            return _store;
        }

        private static void save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(path(), JsonSerializer.Serialize(_store, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return store().ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            store().ints[key] = value;
            // Each Set here rewrites the whole file at once, while Unity keeps changes in memory
            // until PlayerPrefs.Save or the application quits.
            save();
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return store().strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            store().strings[key] = value;
            save();
        }

        /// <summary>Drops the cache; the file is read again on next use (a new process or a new persistentDataPath).</summary>
        internal static void reload()
        {
            _store = null;
        }
    }
}

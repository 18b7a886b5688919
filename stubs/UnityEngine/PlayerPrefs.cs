// Stand-in for UnityEngine.PlayerPrefs: key/value settings kept in memory and written to playerprefs.json in the save
// folder (Application.persistentDataPath) on Save(), on Application.Quit and when the process ends.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";

        private sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store store;
        private static string folder;
        private static bool dirty;

        static PlayerPrefs()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
        }

        // The save folder can change between runs in one process (tests set GAME_DATA): load that folder's file then.
        private static Store Current
        {
            get
            {
                string now = Application.SaveFolder();
                if (store == null || now != folder)
                {
                    // When the save folder changes, unsaved changes are first written to the old
                    // folder's file, and then the new folder's file is read; Unity keeps one store
                    // per application and has no such switch.
                    if (store != null) Save();
                    folder = now;
                    string file = Path.Combine(folder, FileName);
                    store = File.Exists(file) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)) ?? new Store() : new Store();
                    dirty = false;
                }
                return store;
            }
        }

        public static bool HasKey(string key) { var s = Current; return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key); }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Current.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Current.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Current.strings.TryGetValue(key, out string v) ? v : defaultValue;

        // A key holds one value: setting it under one type drops it under the others.
        public static void SetInt(string key, int value) { var s = Current; s.floats.Remove(key); s.strings.Remove(key); s.ints[key] = value; dirty = true; }
        public static void SetFloat(string key, float value) { var s = Current; s.ints.Remove(key); s.strings.Remove(key); s.floats[key] = value; dirty = true; }
        public static void SetString(string key, string value) { var s = Current; s.ints.Remove(key); s.floats.Remove(key); s.strings[key] = value ?? ""; dirty = true; }

        public static void DeleteKey(string key) { var s = Current; s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); dirty = true; }
        public static void DeleteAll() { var s = Current; s.ints.Clear(); s.floats.Clear(); s.strings.Clear(); dirty = true; Save(); }

        public static void Save()
        {
            if (store == null || !dirty) return;
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, FileName), JsonConvert.SerializeObject(store, Formatting.Indented));
            dirty = false;
        }
    }
}

// Stand-in for UnityEngine.PlayerPrefs: the player's saved values, kept in one JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;
        private static bool _dirty;
        private static string _path;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    _path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                    _values = File.Exists(_path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(_path))
                        : new Dictionary<string, object>();
                }
                return _values;
            }
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            _dirty = true;
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            if (!Values.TryGetValue(key, out value) || value == null)
            {
                return defaultValue;
            }
            return (T)System.Convert.ChangeType(value, typeof(T));
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            _dirty = true;
        }

        /// <summary>
        /// Writes only when a value has changed since the last write, and only when called, unlike
        /// Unity, which also saves the values when the application quits.
        /// </summary>
        public static void Save()
        {
            if (_dirty)
            {
                File.WriteAllText(_path, JsonConvert.SerializeObject(Values));
                _dirty = false;
            }
        }

    }
}

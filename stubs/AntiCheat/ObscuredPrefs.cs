// Stand-in for the Anti-Cheat Toolkit plug-in (ObscuredPrefs; namespace CodeStage.AntiCheat.Storage): written from the project's calls.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

// The project imports this namespace (MyData.cs); it calls ObscuredPrefs through CodeStage.AntiCheat.ObscuredTypes.
namespace CodeStage.AntiCheat.Storage
{
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    // Values go to PlayerPrefs as base64 text (masked, not plain), under the caller's key.
    public static class ObscuredPrefs
    {
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string s = Get(key);
            return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        }

        public static void SetBool(string key, bool value) { SetInt(key, value ? 1 : 0); }

        public static bool GetBool(string key, bool defaultValue = false) { return GetInt(key, defaultValue ? 1 : 0) != 0; }

        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

        public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }

        public static void Save() { PlayerPrefs.Save(); }

        public static void DeleteAll() { PlayerPrefs.DeleteAll(); }

        static void Set(string key, string value)
        {
            PlayerPrefs.SetString(key, Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
        }

        static string Get(string key)
        {
            if (!PlayerPrefs.HasKey(key)) return null;
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString(key))); }
            catch (FormatException) { return null; }
        }
    }
}

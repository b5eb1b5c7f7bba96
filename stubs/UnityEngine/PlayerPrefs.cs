// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): headless, kept in a text file (env PLAYERPREFS_PATH, default
// "playerprefs.txt" in the working directory), read on first use and rewritten on every change so a restart sees it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // One entry a line: type letter (i, f, s), key and value separated by a tab; \ tab CR LF escaped.
        static Dictionary<string, KeyValuePair<char, string>> s_Data;
        static string s_Path;

        static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                return string.IsNullOrEmpty(p) ? "playerprefs.txt" : p;
            }
        }

        static Dictionary<string, KeyValuePair<char, string>> Data
        {
            get
            {
                string path = FilePath;
                // The store is read again from disk whenever PLAYERPREFS_PATH names a different
                // file than before, so one process can switch stores; Unity keeps a single store
                // for the application.
                if (s_Data != null && path == s_Path) return s_Data;
                s_Path = path;
                s_Data = new Dictionary<string, KeyValuePair<char, string>>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3 && parts[0].Length == 1)
                            s_Data[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
                    }
                return s_Data;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        static string Get(string key, char type)
        {
            KeyValuePair<char, string> v;
            return Data.TryGetValue(key, out v) && v.Key == type ? v.Value : null;
        }

        static void Set(string key, char type, string value)
        {
            Data[key] = new KeyValuePair<char, string>(type, value ?? "");
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string s = Get(key, 'i');
            return s != null ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value); }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Data)
                sb.Append(kv.Value.Key).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
            string full = Path.GetFullPath(s_Path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            string tmp = full + ".tmp";
            File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
            File.Move(tmp, full, true);
        }
    }
}

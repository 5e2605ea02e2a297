// Stands in for Unity's PlayerPrefs, kept in <DataFolder>/PlayerPrefs.txt (one "i|s<TAB>key<TAB>value" line each).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Only ints and strings are kept here, while Unity's PlayerPrefs also stores floats through
    /// SetFloat and GetFloat.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static bool dirty;
        static string File_ => EngineLoop.DataFolder == null ? null : Path.Combine(EngineLoop.DataFolder, "PlayerPrefs.txt");

        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        internal static void Load()
        {
            prefs.Clear();
            dirty = false;
            if (File_ == null || !File.Exists(File_)) return;
            foreach (string line in File.ReadAllLines(File_))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unesc(p[1]);
                if (p[0] == "i") prefs[key] = int.Parse(p[2]);
                else prefs[key] = Unesc(p[2]);
            }
        }

        // Written at the end of a frame in which something changed, and on Save.
        internal static void Flush()
        {
            if (!dirty || File_ == null) return;
            var sb = new StringBuilder();
            foreach (var kv in prefs)
            {
                string kind = kv.Value is int ? "i" : "s";
                string val = kv.Value is string s ? Esc(s) : kv.Value.ToString();
                sb.Append(kind).Append('\t').Append(Esc(kv.Key)).Append('\t').Append(val).Append('\n');
            }
            File.WriteAllText(File_, sb.ToString());
            dirty = false;
        }

        static void Set(string key, object value) { prefs[key] = value; dirty = true; }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (prefs.Remove(key)) dirty = true; }
        public static void DeleteAll() { prefs.Clear(); dirty = true; }
        public static void Save() { dirty = true; Flush(); }
    }
}

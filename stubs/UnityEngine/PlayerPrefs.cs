// Stand-in for UnityEngine.PlayerPrefs: kept in <Application.persistentDataPath>/PlayerPrefs.txt,
// one "key<TAB>type<TAB>value" line per key (type i or s; \ tab and line breaks escaped),
// written on every change so that a restart keeps them.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>Small saved settings of the player.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, KeyValuePair<char, string>> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, KeyValuePair<char, string>> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, KeyValuePair<char, string>>();
                // Prefs are read from a tab-separated text file under persistentDataPath, unlike
                // Unity, which keeps them in a platform store such as the registry or a plist.
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        string[] f = line.Split('\t');
                        if (f.Length == 3 && f[1].Length == 1) values[Unescape(f[0])] = new KeyValuePair<char, string>(f[1][0], Unescape(f[2]));
                    }
                return values;
            }
        }

        /// <summary>Drops the cache so the next access reads the file again (Engine.Reset).</summary>
        internal static void EngReload() { values = null; }

        static string Escape(string s) { return (s ?? "").Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        static void Set(string key, char type, string value)
        {
            Values[key] = new KeyValuePair<char, string>(type, value ?? "");
            // The whole file is rewritten on every set, unlike Unity, which holds changes in
            // memory until PlayerPrefs.Save or quitting.
            Write();
        }

        static void Write()
        {
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, KeyValuePair<char, string>> e in Values)
                b.Append(Escape(e.Key)).Append('\t').Append(e.Value.Key).Append('\t').Append(Escape(e.Value.Value)).Append('\n');
            File.WriteAllText(FilePath, b.ToString(), Encoding.UTF8);
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value) { Set(key, 's', value); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            KeyValuePair<char, string> v;
            return Values.TryGetValue(key, out v) && v.Key == 'i' ? int.Parse(v.Value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            KeyValuePair<char, string> v;
            return Values.TryGetValue(key, out v) && v.Key == 's' ? v.Value : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }
    }
}

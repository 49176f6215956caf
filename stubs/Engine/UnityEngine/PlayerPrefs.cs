// Stand-in of the Unity engine: PlayerPrefs, kept in the file PlayerPrefs.txt in Application.persistentDataPath
// (one value a line: i, f or s, the key and the value, separated by tabs; \t, \n, \r and \\ escaped). Every
// change is written at once.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Values are read from the file on first use, again after Reload or when persistentDataPath
    /// changes, and are kept typed as int, float or string in one dictionary; unlike Unity, where
    /// Set and Delete change only memory until Save or quitting, each of them here rewrites the
    /// whole file.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_File;

        static Dictionary<string, object> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (s_Values == null || s_File != file)
                {
                    s_File = file;
                    s_Values = new Dictionary<string, object>();
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                            {
                                continue;
                            }
                            string key = Unescape(parts[1]);
                            string value = Unescape(parts[2]);
                            if (parts[0] == "i")
                            {
                                s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                            }
                            else if (parts[0] == "f")
                            {
                                s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                s_Values[key] = value;
                            }
                        }
                    }
                }
                return s_Values;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (ch == '\\' && i + 1 < s.Length)
                {
                    ch = s[++i];
                    ch = ch == 't' ? '\t' : (ch == 'n' ? '\n' : (ch == 'r' ? '\r' : ch));
                }
                b.Append(ch);
            }
            return b.ToString();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? string.Empty;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string kind = pair.Value is int ? "i" : (pair.Value is float ? "f" : "s");
                string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : (pair.Value is int ? ((int)pair.Value).ToString(CultureInfo.InvariantCulture) : (string)pair.Value);
                text.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(s_File, text.ToString(), new UTF8Encoding(false));
        }

        internal static void Reload()
        {
            s_Values = null;
        }
    }
}

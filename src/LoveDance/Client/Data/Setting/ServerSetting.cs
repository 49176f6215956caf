/*
 * Reads server settings from a key=value text file in Application.dataPath and serves them as
 * typed properties. The file is loaded once, on the first property read, into a dictionary kept
 * for the rest of the run, so later edits are not seen and a missing file leaves the dictionary
 * empty. A missing key is logged and read as an empty string, which GetInt then turns into 0.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LoveDance.Client.Data.Setting
{
    /// <summary>
    /// The addresses of the servers, read on first use from ServerSetting.txt in Application.dataPath:
    /// one key=value a line, lines starting with # are comments.
    /// </summary>
    public static class ServerSetting
    {
        public const string FileName = "ServerSetting.txt";

        private static Dictionary<string, string> s_Values = null;

        public static string GameServerIP
        {
            get { return GetString("GameServerIP"); }
        }

        public static int GameServerPort
        {
            get { return GetInt("GameServerPort"); }
        }

        public static string DownloadIP
        {
            get { return GetString("DownloadIP"); }
        }

        public static int DownloadPort
        {
            get { return GetInt("DownloadPort"); }
        }

        /// <summary>
        /// Set at start from the client's resource folder; not read from the file.
        /// </summary>
        public static string WWWDownLoadUrl { get; set; }

        private static string GetString(string key)
        {
            if (s_Values == null)
            {
                s_Values = Load(Path.Combine(Application.dataPath, FileName));
            }
            string value;
            if (!s_Values.TryGetValue(key, out value))
            {
                Debug.LogError("ServerSetting: " + FileName + " has no " + key);
                return string.Empty;
            }
            return value;
        }

        private static int GetInt(string key)
        {
            string value = GetString(key);
            int result;
            if (!int.TryParse(value, out result))
            {
                Debug.LogError("ServerSetting: " + key + " is not a number: " + value);
            }
            return result;
        }

        private static Dictionary<string, string> Load(string path)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (!File.Exists(path))
            {
                Debug.LogError("ServerSetting: " + path + " not found");
                return values;
            }
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                // eq <= 0 skips lines with no '=' or with nothing before it. The split is at the
                // first '=', so "a=b=c" gives key "a" and value "b=c".
                if (line.Length == 0 || line.StartsWith("#") || eq <= 0)
                {
                    continue;
                }
                // A key repeated later in the file overwrites the earlier value.
                values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return values;
        }
    }
}

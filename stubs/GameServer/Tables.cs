// Stand-in of the game server: the rows of the client's data tables in res/Data, which the server reads too.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace GameServer
{
    public static class Tables
    {
        private static Dictionary<string, string> s_Tips = null;

        /// <summary>
        /// A text of res/Data/SystemTips.txt (the client's own tips), read once; the key where it has none.
        /// </summary>
        public static string Tip(string key)
        {
            lock (typeof(Tables))
            {
                if (s_Tips == null)
                {
                    s_Tips = new Dictionary<string, string>();
                    foreach (string[] row in Rows("SystemTips.txt"))
                    {
                        s_Tips[row[0]] = row.Length > 1 ? row[1] : string.Empty;
                    }
                }
                string tip;
                return s_Tips.TryGetValue(key, out tip) ? tip : key;
            }
        }

        /// <summary>
        /// The rows of a tab-separated table, less its header line, empty lines and lines that start with #.
        /// </summary>
        public static IEnumerable<string[]> Rows(string table)
        {
            string[] lines = File.ReadAllLines(Path.Combine(Application.dataPath, "Data", table));
            for (int i = 1; i < lines.Length; ++i)
            {
                if (lines[i].Length > 0 && !lines[i].StartsWith("#"))
                {
                    yield return lines[i].Split('\t');
                }
            }
        }
    }
}

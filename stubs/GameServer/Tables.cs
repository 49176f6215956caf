// Stand-in of the game server: the rows of the client's data tables in res/Data, which the server reads too.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace GameServer
{
    public static class Tables
    {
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

using System.Collections.Generic;
using System.IO;

namespace LoveDance.Client.Data.Tips
{
    /// <summary>
    /// The hints shown on the loading screen (table with the column Content).
    /// </summary>
    public static class LoadingTipsMgr
    {
        private static readonly List<string> s_Tips = new List<string>();

        public static void ParseTip(Stream stream)
        {
            s_Tips.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    string content = file.ReadString("Content");
                    if (content.Length > 0)
                    {
                        s_Tips.Add(content);
                    }
                }
            }
        }

        /// <summary>
        /// One of the hints at random; empty when none is loaded.
        /// </summary>
        public static string GetRandomTip()
        {
            if (s_Tips.Count == 0)
            {
                return string.Empty;
            }
            return s_Tips[UnityEngine.Random.Range(0, s_Tips.Count)];
        }
    }
}

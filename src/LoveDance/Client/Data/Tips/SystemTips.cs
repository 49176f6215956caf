using System;
using System.Collections.Generic;
using UnityEngine;

namespace LoveDance.Client.Data.Tips
{
    /// <summary>
    /// The texts the client shows, by key (res/Data/SystemTips.txt, read by SystemTipsMgr).
    /// </summary>
    public static class SystemTips
    {
        private static readonly Dictionary<string, string> s_Tips = new Dictionary<string, string>();

        /// <summary>
        /// The text of the key with {0}, {1}... replaced by args (callers pass string.Empty first
        /// and number the rest from 1). A key that is not in the table gives the key itself, so a
        /// server's error text still shows.
        /// </summary>
        public static string GetTipsContent(string key, params object[] args)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            string content;
            if (!s_Tips.TryGetValue(key, out content))
            {
                Debug.LogWarning("SystemTips: no tips of key " + key);
                return key;
            }

            if (args != null && args.Length > 0)
            {
                try
                {
                    content = string.Format(content, args);
                }
                catch (FormatException)
                {
                    Debug.LogWarning("SystemTips: bad format of key " + key);
                }
            }
            return content;
        }

        public static bool HasTips(string key)
        {
            return key != null && s_Tips.ContainsKey(key);
        }

        /// <summary>
        /// A key given again replaces the earlier text.
        /// </summary>
        internal static void SetTips(string key, string content)
        {
            s_Tips[key] = content;
        }

        internal static void Clear()
        {
            s_Tips.Clear();
        }
    }
}

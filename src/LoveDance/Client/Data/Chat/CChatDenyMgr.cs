/*
 * Loads a list of banned words and masks them in chat text. ParseChatDeny replaces the list with
 * the table's non-empty words. FilterChatDeny replaces each word, in table order, with as many '*'
 * as it has characters.
 */
using System.Collections.Generic;
using System.IO;

namespace LoveDance.Client.Data.Chat
{
    /// <summary>
    /// The words that may not be shown (table ChatDeny with the column Word); each is masked with '*'.
    /// </summary>
    public static class CChatDenyMgr
    {
        private static readonly List<string> s_DenyWords = new List<string>();

        public static void ParseChatDeny(Stream stream)
        {
            s_DenyWords.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    string word = file.ReadString("Word");
                    // Empty words are skipped because string.Replace throws on an empty search
                    // string.
                    if (word.Length > 0)
                    {
                        s_DenyWords.Add(word);
                    }
                }
            }
        }

        public static string FilterChatDeny(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            foreach (string word in s_DenyWords)
            {
                // Replace is ordinal and case-sensitive. An earlier word's stars can hide a later
                // overlapping word: "ab" turns "abc" into "**c", which no longer matches "abc".
                text = text.Replace(word, new string('*', word.Length));
            }
            return text;
        }
    }
}

using System.IO;

namespace LoveDance.Client.Data.Tips
{
    /// <summary>
    /// Parses the system tips table (columns Key, Content) into SystemTips.
    /// </summary>
    public static class SystemTipsMgr
    {
        /// <summary>
        /// Replaces every text of SystemTips with the table's. Rows without a key are skipped.
        /// </summary>
        public static void ParseSysTip(Stream stream)
        {
            SystemTips.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    string key = file.ReadString("Key").Trim();
                    if (key.Length > 0)
                    {
                        SystemTips.SetTips(key, file.ReadString("Content"));
                    }
                }
            }
        }
    }
}

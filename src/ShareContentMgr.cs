using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Common;

/// <summary>
/// The text added to a shared photo for each platform (table with the columns Platform, the
/// SharePlatform number, and Content).
/// </summary>
public static class ShareContentMgr
{
    private static readonly Dictionary<SharePlatform, string> s_Contents = new Dictionary<SharePlatform, string>();

    public static void ParseShareConfig(Stream stream)
    {
        s_Contents.Clear();
        using (XQFileStream file = new XQFileStream(stream))
        {
            while (file.ReadRow())
            {
                s_Contents[(SharePlatform)file.ReadInt("Platform")] = file.ReadString("Content");
            }
        }
    }

    /// <summary>
    /// Empty for a platform the table does not name.
    /// </summary>
    public static string GetContent(SharePlatform platform)
    {
        string content;
        return s_Contents.TryGetValue(platform, out content) ? content : string.Empty;
    }
}

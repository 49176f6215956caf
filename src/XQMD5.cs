using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 digests as 32 lowercase hex digits.
/// </summary>
public static class XQMD5
{
    /// <summary>
    /// The digest of the text's UTF-8 bytes (a login sends the password's).
    /// </summary>
    public static string getMd5Hash(string input)
    {
        return GetByteMd5String(Encoding.UTF8.GetBytes(input == null ? string.Empty : input));
    }

    public static string GetByteMd5String(byte[] bytes)
    {
        using (MD5 md5 = MD5.Create())
        {
            return ToHex(md5.ComputeHash(bytes == null ? new byte[0] : bytes));
        }
    }

    /// <summary>
    /// The digest of the file's content; empty when there is no such file.
    /// </summary>
    public static string GetFileMd5String(string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            return string.Empty;
        }
        using (FileStream stream = File.OpenRead(path))
        using (MD5 md5 = MD5.Create())
        {
            return ToHex(md5.ComputeHash(stream));
        }
    }

    private static string ToHex(byte[] hash)
    {
        StringBuilder sb = new StringBuilder(hash.Length * 2);
        for (int i = 0; i < hash.Length; ++i)
        {
            sb.Append(hash[i].ToString("x2"));
        }
        return sb.ToString();
    }
}

using System;
using System.Text;

/// <summary>
/// The reversible encoding of the remembered account file: the text's UTF-8 bytes mixed with a
/// fixed key, written as Base64. It keeps the file from being read at a glance; it is no protection.
/// </summary>
public static class XQConvert
{
    private static readonly byte[] s_Key = Encoding.ASCII.GetBytes("XQ#acc&key");

    public static string Encrypt(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        return Convert.ToBase64String(Mix(Encoding.UTF8.GetBytes(text)));
    }

    /// <summary>
    /// Empty for a text that Encrypt did not make.
    /// </summary>
    public static string Decrypt(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        try
        {
            return Encoding.UTF8.GetString(Mix(Convert.FromBase64String(text.Trim())));
        }
        catch (FormatException)
        {
            return string.Empty;
        }
    }

    private static byte[] Mix(byte[] bytes)
    {
        for (int i = 0; i < bytes.Length; ++i)
        {
            bytes[i] ^= s_Key[i % s_Key.Length];
        }
        return bytes;
    }
}

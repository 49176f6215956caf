using System;
using UnityEngine;

/// <summary>
/// Values shared by the whole client: its build, the shared font and the prefabs of the
/// overhead widgets (set by CommonUI).
/// </summary>
public static partial class GlobalValue
{
    /// <summary>
    /// The client version sent with every login.
    /// </summary>
    public const int s_Version = 1;

    /// <summary>
    /// The channel this client is built for.
    /// </summary>
    public static Platform_Type s_Platform = Platform_Type.Internal;

    public static UIFont s_UIFont;
    public static IntPtr s_DBitmapClazz = IntPtr.Zero;

    public static PlayerTitle s_PlayerTitle;
    public static ChatBubble s_ChatBubble;

    // format of the downloaded music
    public const string s_AudioExtensionType = ".ogg";
    public static AudioType s_AudioType = AudioType.OGGVORBIS;

    /// <summary>
    /// The size of the full resource package, shown when asking to download it.
    /// </summary>
    public static string PackageSize
    {
        get { return PAutoUpdateLogic.GetExtraPackageSize(); }
    }
}

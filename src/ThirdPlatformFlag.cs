/// <summary>
/// State of the platform login kept across reconnects: whether the player is switching account
/// (the disconnect that follows is then expected), and the platform user id of the last login.
/// </summary>
public static class ThirdPlatformFlag
{
    public static bool s_bSwitchPlayer = false;
    public static bool s_bSwitchPlayer_ID = false;
    public static string s_PUID = string.Empty;
}

namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// Why the server refused to open a studio (GameMsg_S2C_CreateStudioFail). The windows show
    /// the tip "Studio_CreateFail_" + the member's name.
    /// </summary>
    public enum CreateStudioError
    {
        LevelLow = 1,
        ItemNotEnough,
        HasOpenStudio,
        NoCouple,
        ThemeNotExist,
    }
}

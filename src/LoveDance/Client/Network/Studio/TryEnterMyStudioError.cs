namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// Why the server refused to let the player into the own studio
    /// (GameMsg_S2C_TryEnterMyStudioFail). The windows show the tip "Stuido_EnterRoomError_" + the
    /// member's name.
    /// </summary>
    public enum TryEnterMyStudioError
    {
        NoStudio = 1,
        StudioExpired,
        InOtherRoom,
    }
}

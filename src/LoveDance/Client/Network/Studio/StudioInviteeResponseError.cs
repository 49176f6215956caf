namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// Why answering a studio invitation failed; the tips key of each is
    /// "Stuido_InviteeResponseError_" and its name.
    /// </summary>
    public enum StudioInviteeResponseError : byte
    {
        StudioNotExist = 1,
        StudioFull = 2,
        InOtherRoom = 3,
    }
}

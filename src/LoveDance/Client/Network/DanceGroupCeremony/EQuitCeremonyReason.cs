namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// Why a player left a ceremony room (0: by itself).
    /// </summary>
    public enum EQuitCeremonyReason : byte
    {
        QuitCR_Normal = 0,
        QuitCR_DestroyRoom = 1,
        QuitCR_KickOut = 2,
        QuitGroup_LeaveGroup = 3,
        QuitGroup_KickOut = 4,
    }
}

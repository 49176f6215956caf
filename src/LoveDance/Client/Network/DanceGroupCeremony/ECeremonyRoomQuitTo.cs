namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// Where a player goes when it leaves the ceremony room.
    /// </summary>
    public enum ECeremonyRoomQuitTo : byte
    {
        QuitTo_World = 0,
        QuitTo_LanternWorld = 1,
    }
}

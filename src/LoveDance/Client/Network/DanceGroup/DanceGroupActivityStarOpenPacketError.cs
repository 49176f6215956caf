namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// Why opening an activity star packet failed (0 is success).
    /// </summary>
    public enum DanceGroupActivityStarOpenPacketError : int
    {
        DanceGroupActivityStar_OpenPacket_Faile_AlreadyOpened = 1,
        DanceGroupActivityStar_OpenPacket_Faile_JoinDanceGroupTimeNotEnough = 2,
    }
}

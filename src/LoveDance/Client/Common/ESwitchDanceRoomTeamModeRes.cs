namespace LoveDance.Client.Common
{
    /// <summary>
    /// Why the host could not switch the room between single and team dancing; its name makes the
    /// tips key "Room_SwitchTeamMode_" + name.
    /// </summary>
    public enum ESwitchDanceRoomTeamModeRes : byte
    {
        Success = 0,
        NotInRoom,
        NotHost,
        RoomStarted,
        SameMode,
    }
}

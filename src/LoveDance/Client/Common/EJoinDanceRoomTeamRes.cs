namespace LoveDance.Client.Common
{
    /// <summary>
    /// Why a player could not join a team of the room; its name makes the tips key
    /// "Room_JoinTeam_" + name.
    /// </summary>
    public enum EJoinDanceRoomTeamRes : byte
    {
        Success = 0,
        NotInRoom,
        NotDancer,
        NotTeamMode,
        RoomStarted,
        TeamFull,
    }
}

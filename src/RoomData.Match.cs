using LoveDance.Client.Common;

/// <summary>
/// What the match windows ask of the room.
/// </summary>
public static partial class RoomData
{
    /// <summary>
    /// The team's mark of the song ended (SyncTeamMark).
    /// </summary>
    public static uint GetTeamMark(RoomTeamColor team)
    {
        return s_TeamMark[(int)team];
    }
}

using LoveDance.Client.Common;

/// <summary>
/// What the match windows ask of the room.
/// </summary>
public static partial class RoomData
{
    /// <summary>
    /// Shows or hides the cloth effects of the dancers on the stage.
    /// </summary>
    public static void ShowClothEffect(bool show)
    {
        for (int pos = 0; pos < MAX_POS; pos++)
        {
            PlayerBase player = GetRoomPlayerByPos(pos);
            if (player != null)
            {
                player.ShowClothEffect(show);
            }
        }
    }

    /// <summary>
    /// The team's mark of the song ended (SyncTeamMark).
    /// </summary>
    public static uint GetTeamMark(RoomTeamColor team)
    {
        return s_TeamMark[(int)team];
    }
}

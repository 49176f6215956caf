namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// Where GameMsg_C2S_QuitRoom sends the role (its m_nQuitTo): the first values as RoomQuitTo,
    /// REENTER back into the queue of the audition it came from.
    /// </summary>
    public enum QuitRoomTo
    {
        LOBBY = 0,
        WORLD = 1,
        LIVELOBBY = 2,
        LANTERN = 3,
        REENTER = 4,
    }
}

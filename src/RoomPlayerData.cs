/// <summary>
/// A seat's occupant: the room player and the logic player made for it.
/// </summary>
public class RoomPlayerData
{
    public RoomPlayer mRoomPlayer = null;
    public PlayerBase mPlayer = null;

    public RoomPlayerData(RoomPlayer roomPlayer, PlayerBase player)
    {
        mRoomPlayer = roomPlayer;
        mPlayer = player;
    }
}

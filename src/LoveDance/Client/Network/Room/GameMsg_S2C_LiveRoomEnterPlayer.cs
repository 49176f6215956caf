/*
 * Decodes a dancer or judge joining the live room by having RoomMsgPlayer.doDecode fill
 * m_PlayerInfo from the buffer. It uses the same record type as the spectator message.
 */
namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A dancer or judge entered the live room.
    /// </summary>
    public class GameMsg_S2C_LiveRoomEnterPlayer : GameMsgBase
    {
        public RoomMsgPlayer m_PlayerInfo = new RoomMsgPlayer();

        public GameMsg_S2C_LiveRoomEnterPlayer()
            : base((int)GameMsgType.MSG_S2C_LiveRoomEnterPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LiveRoomEnterPlayer();
        }
    }
}

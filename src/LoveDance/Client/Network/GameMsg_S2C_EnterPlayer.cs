/*
 * Decodes MSG_S2C_EnterPlayer, whose whole body is one RoomMsgPlayer that reads its own fields
 * from the buffer.
 */
using LoveDance.Client.Network.Room;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// A player entered the room.
    /// </summary>
    public class GameMsg_S2C_EnterPlayer : GameMsgBase
    {
        /// <summary>
        /// Built with the message, so it is never null before or after decoding.
        /// </summary>
        public RoomMsgPlayer m_PlayerInfo = new RoomMsgPlayer();

        public GameMsg_S2C_EnterPlayer()
            : base((int)GameMsgType.MSG_S2C_EnterPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterPlayer();
        }
    }
}

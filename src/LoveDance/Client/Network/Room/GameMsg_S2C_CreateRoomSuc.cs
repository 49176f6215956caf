/*
 * Decodes a newly created room the same way as the live-room reply: RoomWholeInfo.doDecode fills
 * m_RoomInfo straight from the buffer, and this class adds no fields of its own.
 */
namespace LoveDance.Client.Network.Room
{
    public class GameMsg_S2C_CreateRoomSuc : GameMsgBase
    {
        public RoomWholeInfo m_RoomInfo = new RoomWholeInfo();

        public GameMsg_S2C_CreateRoomSuc()
            : base((int)GameMsgType.MSG_S2C_CreateRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoomSuc();
        }
    }
}

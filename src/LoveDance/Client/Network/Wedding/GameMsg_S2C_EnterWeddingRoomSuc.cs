/*
 * Decodes the server's reply on entering a wedding room by handing the buffer to the
 * WeddingRoomWholeInfo held in m_RoomInfo; CreateMsg returns a new undecoded instance.
 */
namespace LoveDance.Client.Network.Wedding
{
    public class GameMsg_S2C_EnterWeddingRoomSuc : GameMsgBase
    {
        public WeddingRoomWholeInfo m_RoomInfo = new WeddingRoomWholeInfo();

        public GameMsg_S2C_EnterWeddingRoomSuc()
            : base((int)GameMsgType.MSG_S2C_EnterWeddingRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterWeddingRoomSuc();
        }
    }
}

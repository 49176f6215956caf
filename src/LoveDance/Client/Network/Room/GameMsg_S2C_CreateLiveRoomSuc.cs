/*
 * Decodes a newly created live room by letting RoomWholeInfo.doDecode read the room's details into
 * the instance that m_RoomInfo already holds.
 */
namespace LoveDance.Client.Network.Room
{
    public class GameMsg_S2C_CreateLiveRoomSuc : GameMsgBase
    {
        public RoomWholeInfo m_RoomInfo = new RoomWholeInfo();

        public GameMsg_S2C_CreateLiveRoomSuc()
            : base((int)GameMsgType.MSG_S2C_CreateLiveRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateLiveRoomSuc();
        }
    }
}

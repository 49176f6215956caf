/*
 * Decodes the amusement room the player entered or created by letting AmusementRoomInfo read its
 * own fields from the buffer into m_RoomInfo. This message adds nothing beyond that record.
 */
using LoveDance.Client.Data.Amusement;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The player entered (or made) an amusement room.
    /// </summary>
    public class GameMsg_S2C_RequestCreateAmusementRoomSuc : GameMsgBase
    {
        public AmusementRoomInfo m_RoomInfo = new AmusementRoomInfo();

        public GameMsg_S2C_RequestCreateAmusementRoomSuc()
            : base((int)GameMsgType.MSG_S2C_RequestCreateAmusementRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCreateAmusementRoomSuc();
        }
    }
}

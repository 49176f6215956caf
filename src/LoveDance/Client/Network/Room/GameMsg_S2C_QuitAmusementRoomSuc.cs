using LoveDance.Client.Common;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The player left the amusement room: how (m_QuitType), who kicked it, and where it goes.
    /// </summary>
    public class GameMsg_S2C_QuitAmusementRoomSuc : GameMsgBase
    {
        public byte m_QuitType = 0;
        public uint m_KickerID = 0;
        public RoomQuitToOther m_HallId;

        public GameMsg_S2C_QuitAmusementRoomSuc()
            : base((int)GameMsgType.MSG_S2C_QuitAmusementRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_QuitType = DataIn.GetByte();
            m_KickerID = DataIn.GetUInt();
            m_HallId = (RoomQuitToOther)DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitAmusementRoomSuc();
        }
    }
}

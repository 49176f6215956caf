namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The player left the room: how (a RoomQuitType), where to (a RoomQuitTo), and who kicked it.
    /// </summary>
    public class GameMsg_S2C_QuitRoomSuc : GameMsgBase
    {
        public byte m_nQuitType = 0;
        public byte m_nQuitTo = 0;
        public uint m_nRoleIDKicked = 0;

        public GameMsg_S2C_QuitRoomSuc()
            : base((int)GameMsgType.MSG_S2C_QuitRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuitType = DataIn.GetByte();
            m_nQuitTo = DataIn.GetByte();
            m_nRoleIDKicked = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitRoomSuc();
        }
    }
}

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A role left the live room from its seat (room type, a RoleRoomType, and position): why (a
    /// RoomQuitType), where to (a RoomQuitTo) and who sent it out.
    /// </summary>
    public class GameMsg_S2C_QuitLiveRoomSuc : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public byte m_RoleRoomType = 0;
        public byte m_nRolePos = 0;
        public byte m_nQuitType = 0;
        public byte m_bQuitTo = 0;
        public uint m_nKickRoleID = 0;

        public GameMsg_S2C_QuitLiveRoomSuc()
            : base((int)GameMsgType.MSG_S2C_QuitLiveRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_RoleRoomType = DataIn.GetByte();
            m_nRolePos = DataIn.GetByte();
            m_nQuitType = DataIn.GetByte();
            m_bQuitTo = DataIn.GetByte();
            m_nKickRoleID = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLiveRoomSuc();
        }
    }
}

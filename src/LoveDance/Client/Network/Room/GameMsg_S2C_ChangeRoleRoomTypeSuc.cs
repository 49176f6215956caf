namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A player moved from one seat to another (room type, a RoleRoomType, and position), with its
    /// state (a RoleRoomState) and team (a RoomTeamColor) there.
    /// </summary>
    public class GameMsg_S2C_ChangeRoleRoomTypeSuc : GameMsgBase
    {
        public byte m_nSrcRoleRoomType = 0;
        public byte m_nSrcRoleRoomPos = 0;
        public byte m_nDesRoleRoomType = 0;
        public byte m_nDesRoleRoomPos = 0;
        public byte m_nRoleRoomState = 0;
        public byte m_nRoleTeamColor = 0;

        public GameMsg_S2C_ChangeRoleRoomTypeSuc()
            : base((int)GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSrcRoleRoomType = DataIn.GetByte();
            m_nSrcRoleRoomPos = DataIn.GetByte();
            m_nDesRoleRoomType = DataIn.GetByte();
            m_nDesRoleRoomPos = DataIn.GetByte();
            m_nRoleRoomState = DataIn.GetByte();
            m_nRoleTeamColor = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoleRoomTypeSuc();
        }
    }
}

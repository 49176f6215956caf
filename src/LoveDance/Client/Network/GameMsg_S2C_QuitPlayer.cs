namespace LoveDance.Client.Network
{
    /// <summary>
    /// A player left the room from its place; a host type other than none (0) names the new host's
    /// place.
    /// </summary>
    public class GameMsg_S2C_QuitPlayer : GameMsgBase
    {
        public byte m_nRoleRoomType = 0;
        public byte m_nRoleRoomPos = 0;
        public byte m_nHostRoomType = 0;
        public byte m_nHostRoomPos = 0;
        public byte m_nHostRoomState = 0;
        public string m_strRoomPwd = string.Empty;

        public GameMsg_S2C_QuitPlayer()
            : base((int)GameMsgType.MSG_S2C_QuitPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nHostRoomType = DataIn.GetByte();
            m_nHostRoomPos = DataIn.GetByte();
            m_nHostRoomState = DataIn.GetByte();
            m_strRoomPwd = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitPlayer();
        }
    }
}

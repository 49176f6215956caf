namespace LoveDance.Client.Network.Constellation
{
    /// <summary>
    /// Whether the constellation lobby is open, the seconds it stays open, and the role level it needs.
    /// </summary>
    public class GameMsg_S2C_GetConstellationMatchInfoRes : GameMsgBase
    {
        public bool m_bIsOpen = false;
        public uint m_nLeftOpenTime = 0;
        public ushort m_nMinRoleLevel = 0;

        public GameMsg_S2C_GetConstellationMatchInfoRes()
            : base((int)GameMsgType.MSG_S2C_GetConstellationMatchInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bIsOpen = DataIn.GetBool();
            m_nLeftOpenTime = DataIn.GetUInt();
            m_nMinRoleLevel = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetConstellationMatchInfoRes();
        }
    }
}

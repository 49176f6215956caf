namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The card of another player (GameMsg_S2C_OtherPlayerInfo, shown by the info card): who, sex
    /// (1 male), VIP (1 yes) and VIP level.
    /// </summary>
    public class PlayerCardInfo
    {
        public uint m_nRoleID = 0;
        public string m_strName = string.Empty;
        public byte m_nSex = 0;
        public byte m_bVip = 0;
        public ushort m_nVipLev = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_bVip = DataIn.GetByte();
            m_nVipLev = DataIn.GetUShort();
        }
    }
}

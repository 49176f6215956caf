/*
 * Decodes a role's friend data in a fixed order: id, name, sex, level, VIP flag and VIP level,
 * then relation type.
 */
namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// A role as the friend messages carry it (FriendInfo.SetFriendMsgInfo takes it over).
    /// </summary>
    public class FriendMsgInfo
    {
        public uint m_nRoleID = 0;
        public string m_strName = string.Empty;
        public byte m_nSex = 0;
        public ushort m_nLevel = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
        public byte m_nRelationType = 0;

        /// <summary>
        /// This method is virtual, so a subclass override can call it and then read further fields
        /// that follow in the buffer. The order here must match the sender.
        /// </summary>
        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nLevel = DataIn.GetUShort();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_nRelationType = DataIn.GetByte();
        }
    }
}

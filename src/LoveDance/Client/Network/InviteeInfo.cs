/*
 * Reads one invitee record in a fixed field order: role id, name, level, sex byte, VIP flag and
 * VIP level. Nothing marks where one field ends and the next begins, so this order must match the
 * sender's layout.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// A player the server offers to invite into a room (GameMsg_S2C_GetInviteeListSuc).
    /// </summary>
    public class InviteeInfo
    {
        public uint m_nRoleID = 0;
        public string m_strRoleName = string.Empty;
        public ushort m_nLevel = 0;
        public byte m_nSex = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nLevel = DataIn.GetUShort();
            m_nSex = DataIn.GetByte();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
        }
    }
}

/*
 * Holds one dance group member decoded from a network buffer. It is a plain data holder whose
 * doDecode reads the fields in a fixed order.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// A member of the player's dance group.
    /// </summary>
    public class DanceGroupMember
    {
        public uint m_nRoleId = 0;
        public string m_strRoleName = string.Empty;
        public uint m_nTitle = 0;
        public byte m_nProperty = 0;
        public uint m_nContribution = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            // The title arrives as a single byte and is widened to uint, so decoded titles range
            // from 0 to 255.
            m_nTitle = DataIn.GetByte();
            m_nProperty = DataIn.GetByte();
            m_nContribution = DataIn.GetUInt();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
        }
    }
}

/*
 * Decodes the role's dance group record from one read buffer in a fixed order: ids and names,
 * level, badge and effect, the member cap, honor, three resources with their caps, two texts,
 * three times, the ceremony count and the active value. doDecode overwrites every field, so one
 * instance can be refilled from each new record.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The role's own dance group. The two dismiss times are seconds since the last dismiss and
    /// cancelled dismiss, counted up on the client.
    /// </summary>
    public class MyDanceGroupInfo
    {
        public uint m_nGroupID = 0;
        public string m_strGroupName = string.Empty;
        public ushort m_nLevel = 0;
        public uint m_nLeaderRoleID = 0;
        public string m_strLeaderRoleName = string.Empty;
        public ushort m_nBadge = 0;
        public ushort m_nEffect = 0;
        public ushort m_nMaxMemberCount = 0;
        public uint m_nHonor = 0;
        public uint m_nResA = 0;
        public uint m_nResB = 0;
        public uint m_nResC = 0;
        public uint m_nMaxResA = 0;
        public uint m_nMaxResB = 0;
        public uint m_nMaxResC = 0;
        public string m_strAnnouncement = string.Empty;
        public string m_strProfile = string.Empty;
        public uint m_nCreateTime = 0;
        public float m_nLastDismissTime = 0;
        public float m_nLastCancelDismissTime = 0;
        public int m_nCeremonyCount = 0;
        public uint m_nDanceGroupActiveValue = 0;

        /// <summary>
        /// The reads must keep this exact order and width to match the sender. Moving, dropping or
        /// resizing one read shifts every field after it.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetUInt();
            m_strGroupName = DataIn.GetPerfixString();
            m_nLevel = DataIn.GetUShort();
            m_nLeaderRoleID = DataIn.GetUInt();
            m_strLeaderRoleName = DataIn.GetPerfixString();
            m_nBadge = DataIn.GetUShort();
            m_nEffect = DataIn.GetUShort();
            m_nMaxMemberCount = DataIn.GetUShort();
            m_nHonor = DataIn.GetUInt();
            m_nResA = DataIn.GetUInt();
            m_nResB = DataIn.GetUInt();
            m_nResC = DataIn.GetUInt();
            m_nMaxResA = DataIn.GetUInt();
            m_nMaxResB = DataIn.GetUInt();
            m_nMaxResC = DataIn.GetUInt();
            m_strAnnouncement = DataIn.GetPerfixString();
            m_strProfile = DataIn.GetPerfixString();
            m_nCreateTime = DataIn.GetUInt();
            // Both dismiss times arrive as uint and are converted to float implicitly on
            // assignment.
            m_nLastDismissTime = DataIn.GetUInt();
            m_nLastCancelDismissTime = DataIn.GetUInt();
            // The ceremony count is the only signed int in the record.
            m_nCeremonyCount = DataIn.GetInt();
            m_nDanceGroupActiveValue = DataIn.GetUInt();
        }
    }
}

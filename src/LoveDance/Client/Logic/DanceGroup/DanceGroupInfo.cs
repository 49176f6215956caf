using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.DanceGroup
{
    /// <summary>
    /// A group as the hall lists it. m_index is its place in the hall's list and m_bHaveRequest
    /// whether the role has applied to it.
    /// </summary>
    public class DanceGroupInfo
    {
        public uint m_nGroupID = 0;
        public string m_strGroupName = string.Empty;
        public ushort m_nGroupLevel = 0;
        public string m_strLeaderRoleName = string.Empty;
        public bool m_bLeaderIsVIP = false;
        public ushort m_nLeaderVIPLevel = 0;
        public ushort m_nMemberCount = 0;
        public ushort m_nMaxMemberCount = 0;
        public uint m_nHonor = 0;
        public bool m_bHaveRequest = false;
        public int m_index = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetUInt();
            m_strGroupName = DataIn.GetPerfixString();
            m_nGroupLevel = DataIn.GetUShort();
            m_strLeaderRoleName = DataIn.GetPerfixString();
            m_bLeaderIsVIP = DataIn.GetBool();
            m_nLeaderVIPLevel = DataIn.GetUShort();
            m_nMemberCount = DataIn.GetUShort();
            m_nMaxMemberCount = DataIn.GetUShort();
            m_nHonor = DataIn.GetUInt();
            m_bHaveRequest = DataIn.GetBool();
        }
    }
}

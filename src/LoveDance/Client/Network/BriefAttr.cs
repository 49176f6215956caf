namespace LoveDance.Client.Network
{
    /// <summary>
    /// What a message tells of another role, enough to build its PlayerAttr.
    /// </summary>
    public class BriefAttr
    {
        public uint m_nRoleID = 0;
        public string m_strRoleName = string.Empty;
        public bool m_bIsBoy = false;
        public byte m_nSkinColor = 0;
        public string m_strDanceGroup = string.Empty;
        public byte m_nDanceGroupPos = 0;
        public byte m_nBadgeId = 0;
        public byte m_nEffectId = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
        public ushort m_nTransformId = 0;
    }
}

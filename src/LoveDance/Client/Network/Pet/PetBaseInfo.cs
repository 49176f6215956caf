namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// A pet of the role as the server sends it. m_nRecoveryTime is the seconds until its endurance
    /// is back, counted down on the client.
    /// </summary>
    public class PetBaseInfo
    {
        public uint m_nPetID = 0;
        public ushort m_nPetTypeID = 0;
        public string m_strPetOrgName = string.Empty;
        public string m_strPetNickname = string.Empty;
        public byte m_nPetAttribute = 0;
        public byte m_nPotential = 0;
        public byte m_nPetQuality = 0;
        public byte m_nPetUpgradeProgress = 0;
        public ushort m_nPetLevel = 0;
        public ushort m_nPetMaxLevel = 0;
        public uint m_nPetCurExp = 0;
        public uint m_nPetMaxExpCurLevel = 0;
        public ushort m_nPetCurEndurance = 0;
        public ushort m_nPetMaxEndurance = 0;
        public float m_nRecoveryTime = 0;
        public byte m_nSkillResetMoneyType = 0;
        public uint m_nSkillResetMoneyCount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nPetID = DataIn.GetUInt();
            m_nPetTypeID = DataIn.GetUShort();
            m_strPetOrgName = DataIn.GetPerfixString();
            m_strPetNickname = DataIn.GetPerfixString();
            m_nPetAttribute = DataIn.GetByte();
            m_nPotential = DataIn.GetByte();
            m_nPetQuality = DataIn.GetByte();
            m_nPetUpgradeProgress = DataIn.GetByte();
            m_nPetLevel = DataIn.GetUShort();
            m_nPetMaxLevel = DataIn.GetUShort();
            m_nPetCurExp = DataIn.GetUInt();
            m_nPetMaxExpCurLevel = DataIn.GetUInt();
            m_nPetCurEndurance = DataIn.GetUShort();
            m_nPetMaxEndurance = DataIn.GetUShort();
            m_nRecoveryTime = DataIn.GetUInt();
            m_nSkillResetMoneyType = DataIn.GetByte();
            m_nSkillResetMoneyCount = DataIn.GetUInt();
        }
    }
}

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// A skill of a pet: whether it is active, its level, the price of the next level, what it does once active, and its name
    /// and icon (sprite of an atlas).
    /// </summary>
    public class PetSkillInfo
    {
        public ushort m_nSkillID = 0;
        public bool m_bSkillActived = false;
        public ushort m_nSkillCurLevel = 0;
        public ushort m_nSkillMaxLevel = 0;
        public byte m_nUpdateMoneyType = 0;
        public uint m_nUpdateMoneyCount = 0;
        public string m_strCurDescription = string.Empty;
        public string m_strNextDescription = string.Empty;
        public string m_strActiveDescription = string.Empty;
        public string m_strSkillName = string.Empty;
        public string m_strSkillAtlasName = string.Empty;
        public string m_strSkillSpriteName = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nSkillID = DataIn.GetUShort();
            m_bSkillActived = DataIn.GetBool();
            m_nSkillCurLevel = DataIn.GetUShort();
            m_nSkillMaxLevel = DataIn.GetUShort();
            m_nUpdateMoneyType = DataIn.GetByte();
            m_nUpdateMoneyCount = DataIn.GetUInt();
            m_strCurDescription = DataIn.GetPerfixString();
            m_strNextDescription = DataIn.GetPerfixString();
            m_strActiveDescription = DataIn.GetPerfixString();
            m_strSkillName = DataIn.GetPerfixString();
            m_strSkillAtlasName = DataIn.GetPerfixString();
            m_strSkillSpriteName = DataIn.GetPerfixString();
        }
    }
}

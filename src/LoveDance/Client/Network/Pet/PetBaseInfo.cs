using System.Collections.Generic;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// A pet of the role as the server sends it. m_nRecoveryTime is the seconds until its endurance
    /// is back, counted down on the client. Its skills close it: how many dance and fight skills it
    /// may have, and those it has.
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
        public byte m_nDanceSkillCount = 0;
        public byte m_nFightSkillCount = 0;
        public List<PetSkillInfo> m_listDanceSkill = new List<PetSkillInfo>();
        public List<PetSkillInfo> m_listFightSkill = new List<PetSkillInfo>();

        /// <summary>
        /// The pet as other players see it (a role's info card).
        /// </summary>
        public void SetPetInfo(PlayerPet pet)
        {
            m_nPetID = pet.m_nPetID;
            m_nPetTypeID = pet.m_nPetType;
            m_strPetNickname = pet.m_strPetName;
            m_nPetQuality = pet.m_nPetQlt;
            m_nPetUpgradeProgress = pet.m_nPetUpgrade;
            m_nPetCurEndurance = pet.m_nPetEndurance;
        }

        public void SetPetSkill(PetSkillListInfo skills)
        {
            m_nDanceSkillCount = skills.m_nDanceSkillCount;
            m_nFightSkillCount = skills.m_nFightSkillCount;
            m_listDanceSkill = skills.m_listDanceSkill;
            m_listFightSkill = skills.m_listFightSkill;
        }

        /// <summary>
        /// The dance then fight skills the pet has learned (active ones).
        /// </summary>
        public List<PetSkillInfo> GetAllLearnedSkillList()
        {
            List<PetSkillInfo> learned = m_listDanceSkill.FindAll(s => s.m_bSkillActived);
            learned.AddRange(m_listFightSkill.FindAll(s => s.m_bSkillActived));
            return learned;
        }

        /// <summary>
        /// The dance or fight skill of that id; null when the pet has none.
        /// </summary>
        public PetSkillInfo GetSkillInfoByID(ushort skillID)
        {
            PetSkillInfo skill = m_listDanceSkill.Find(s => s.m_nSkillID == skillID);
            return skill != null ? skill : m_listFightSkill.Find(s => s.m_nSkillID == skillID);
        }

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
            m_nDanceSkillCount = DataIn.GetByte();
            m_nFightSkillCount = DataIn.GetByte();
            m_listDanceSkill = DecodeSkills(DataIn);
            m_listFightSkill = DecodeSkills(DataIn);
        }

        private static List<PetSkillInfo> DecodeSkills(NetReadBuffer DataIn)
        {
            List<PetSkillInfo> skills = new List<PetSkillInfo>();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                PetSkillInfo item = new PetSkillInfo();
                item.doDecode(DataIn);
                skills.Add(item);
            }
            return skills;
        }
    }
}

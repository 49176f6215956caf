/*
 * Decodes a pet's skill record from a NetReadBuffer: the pet ID, two byte limits, then a dance
 * list and a fight list. Each list is sent as a ushort count followed by that many PetSkillInfo
 * entries, decoded in turn. The reads must keep this exact order, since every field comes from the
 * buffer's current position.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The skills of a pet: how many dance and fight skills it may have, and those it has.
    /// </summary>
    public class PetSkillListInfo
    {
        public uint m_nPetID = 0;
        public byte m_nDanceSkillCount = 0;
        public byte m_nFightSkillCount = 0;
        public List<PetSkillInfo> m_listDanceSkill = new List<PetSkillInfo>();
        public List<PetSkillInfo> m_listFightSkill = new List<PetSkillInfo>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nPetID = DataIn.GetUInt();
            m_nDanceSkillCount = DataIn.GetByte();
            m_nFightSkillCount = DataIn.GetByte();
            // Clearing first keeps skills from an earlier decode out of a reused instance; a count
            // of 2 then reads exactly two entries.
            m_listDanceSkill.Clear();
            ushort listDanceSkillCount = DataIn.GetUShort();
            for (int i = 0; i < listDanceSkillCount; i++)
            {
                PetSkillInfo item = new PetSkillInfo();
                item.doDecode(DataIn);
                m_listDanceSkill.Add(item);
            }
            m_listFightSkill.Clear();
            ushort listFightSkillCount = DataIn.GetUShort();
            for (int i = 0; i < listFightSkillCount; i++)
            {
                PetSkillInfo item = new PetSkillInfo();
                item.doDecode(DataIn);
                m_listFightSkill.Add(item);
            }
        }
    }
}

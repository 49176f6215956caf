/*
 * Decodes the server's answer to a pet skill reset: an error byte, then the pet's skill block read
 * by PetSkillListInfo, then the price of the next reset, spread onto flat fields.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to resetting the skills of the pet m_nResetSkillPetID; on success (error 0) its
    /// skills as they now are (a PetSkillListInfo) and the price of the next reset.
    /// </summary>
    public class GameMsg_S2C_RequestResetSkillsRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public uint m_nResetSkillPetID = 0;
        public byte m_nResetMoneyType = 0;
        public uint m_nResetMoneyCount = 0;
        public byte m_nDanceSkillCount = 0;
        public byte m_nFightSkillCount = 0;
        public List<PetSkillInfo> m_listDanceSkill = new List<PetSkillInfo>();
        public List<PetSkillInfo> m_listFightSkill = new List<PetSkillInfo>();

        public GameMsg_S2C_RequestResetSkillsRes()
            : base((int)GameMsgType.MSG_S2C_RequestResetSkillsRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            PetSkillListInfo skills = new PetSkillListInfo();
            // The skill block is read whatever the error byte holds, since no branch skips it.
            skills.doDecode(DataIn);
            m_nResetSkillPetID = skills.m_nPetID;
            m_nDanceSkillCount = skills.m_nDanceSkillCount;
            m_nFightSkillCount = skills.m_nFightSkillCount;
            // The lists are the decoder's own instances, assigned by reference and not copied.
            m_listDanceSkill = skills.m_listDanceSkill;
            m_listFightSkill = skills.m_listFightSkill;
            // The price follows the skill block on the wire, so it must be read after
            // PetSkillListInfo has consumed those bytes.
            m_nResetMoneyType = DataIn.GetByte();
            m_nResetMoneyCount = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestResetSkillsRes();
        }
    }
}

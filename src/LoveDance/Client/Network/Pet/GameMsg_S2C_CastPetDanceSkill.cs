/*
 * Decodes which dance skills a dancer's pet cast into a role ID and a list of skill IDs.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The pet of a dancer cast these dance skills.
    /// </summary>
    public class GameMsg_S2C_CastPetDanceSkill : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public List<ushort> m_ListPetSkillID = new List<ushort>();

        public GameMsg_S2C_CastPetDanceSkill()
            : base((int)GameMsgType.MSG_S2C_CastPetDanceSkill)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            // Cleared first so decoding into the same object twice does not keep old IDs.
            m_ListPetSkillID.Clear();
            // A ushort count, then two bytes per ID: a count of 3 means six more bytes.
            ushort listPetSkillIDCount = DataIn.GetUShort();
            for (int i = 0; i < listPetSkillIDCount; i++)
            {
                m_ListPetSkillID.Add(DataIn.GetUShort());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CastPetDanceSkill();
        }
    }
}

/*
 * Asks the server to reset a pet's skills, sending the IDs of the skills to keep.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The skills in m_ListLockSkillID are kept by the reset.
    /// </summary>
    public class GameMsg_C2S_RequestResetSkills : GameMsgBase
    {
        public uint m_nResetSkillPetID = 0;
        public List<ushort> m_ListLockSkillID = new List<ushort>();

        public GameMsg_C2S_RequestResetSkills()
            : base((int)GameMsgType.MSG_C2S_RequestResetSkills)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Layout: uint pet ID, ushort count, then one ushort per locked skill; two locked
            // skills make 4 + 2 + 4 = 10 bytes.
            DataOut.PutUInt(m_nResetSkillPetID);
            DataOut.PutUShort((ushort)m_ListLockSkillID.Count);
            // An empty list still sends the count 0, with nothing after it.
            for (int i = 0; i < m_ListLockSkillID.Count; i++)
            {
                DataOut.PutUShort(m_ListLockSkillID[i]);
            }

            return true;
        }
    }
}

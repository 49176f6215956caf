/*
 * Client request to train a pet skill. The uint pet ID goes first, then the ushort skill ID, so
 * skill IDs above 65535 cannot be expressed.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_RequestTrainingSkill : GameMsgBase
    {
        public uint m_nTrainingPetID = 0;
        public ushort m_nTrainingSkillID = 0;

        public GameMsg_C2S_RequestTrainingSkill()
            : base((int)GameMsgType.MSG_C2S_RequestTrainingSkill)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTrainingPetID);
            DataOut.PutUShort(m_nTrainingSkillID);

            return true;
        }
    }
}

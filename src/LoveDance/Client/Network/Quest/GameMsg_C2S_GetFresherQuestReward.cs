/*
 * Client request for a fresher quest's reward; its body is the quest ID as one ushort.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Quest
{
    public class GameMsg_C2S_GetFresherQuestReward : GameMsgBase
    {
        public ushort m_nQuestID = 0;

        public GameMsg_C2S_GetFresherQuestReward()
            : base((int)GameMsgType.MSG_C2S_GetFresherQuestReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nQuestID);

            return true;
        }
    }
}

/*
 * Client request listing the quests whose state is wanted, sent as a ushort count and then one
 * ushort ID each.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Quest
{
    public class GameMsg_C2S_GetQuestState : GameMsgBase
    {
        public List<ushort> m_QuestIDList = new List<ushort>();

        public GameMsg_C2S_GetQuestState()
            : base((int)GameMsgType.MSG_C2S_GetQuestState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // An empty list sends just a count of 0; the list must stay within 65535 IDs to fit
            // the count.
            DataOut.PutUShort((ushort)m_QuestIDList.Count);
            for (int n = 0; n < m_QuestIDList.Count; n++)
            {
                DataOut.PutUShort(m_QuestIDList[n]);
            }

            return true;
        }
    }
}

/*
 * Server reply that maps quest IDs to state bytes, sent as a ushort count followed by pairs of ID
 * and state.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// The state of each quest GameMsg_C2S_GetQuestState asked for.
    /// </summary>
    public class GameMsg_S2C_GetQuestStateRes : GameMsgBase
    {
        public Dictionary<ushort, byte> m_QuestState = new Dictionary<ushort, byte>();

        public GameMsg_S2C_GetQuestStateRes()
            : base((int)GameMsgType.MSG_S2C_GetQuestStateRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_QuestState.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                ushort questID = DataIn.GetUShort();
                // The key is read before the value; if an ID appears twice, the later state
                // replaces the earlier one, so the map can end with fewer entries than the count.
                m_QuestState[questID] = DataIn.GetByte();
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetQuestStateRes();
        }
    }
}

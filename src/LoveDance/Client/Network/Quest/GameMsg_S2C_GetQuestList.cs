/*
 * Server message that holds the player's quest list: a ushort count, then that many QuestItem
 * entries, each decoding itself from the buffer in turn.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Quest;

namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// Every quest the player has, with its state and targets.
    /// </summary>
    public class GameMsg_S2C_GetQuestList : GameMsgBase
    {
        public List<QuestItem> m_listQuest = new List<QuestItem>();

        public GameMsg_S2C_GetQuestList()
            : base((int)GameMsgType.MSG_S2C_GetQuestList)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first keeps entries from an earlier decode out; a count of 0 leaves the
            // list empty.
            m_listQuest.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                QuestItem item = new QuestItem();
                item.doDecode(DataIn);
                m_listQuest.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetQuestList();
        }
    }
}

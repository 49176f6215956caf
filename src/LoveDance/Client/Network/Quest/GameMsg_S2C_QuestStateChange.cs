/*
 * Server message for one quest's new state: the quest ID, a state byte, a ushort-counted list of
 * QuestTargetSend entries and a trailing length-prefixed string kept as JSON text.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.Quest;

namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// A quest changed state; its targets with their progress, and the progress as JSON.
    /// </summary>
    public class GameMsg_S2C_QuestStateChange : GameMsgBase
    {
        public ushort m_nQuestID = 0;
        public byte m_nState = 0;
        public List<QuestTargetSend> m_QuestTargetSend = new List<QuestTargetSend>();
        public string m_strJsonProgress = string.Empty;

        public GameMsg_S2C_QuestStateChange()
            : base((int)GameMsgType.MSG_S2C_QuestStateChange)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestID = DataIn.GetUShort();
            m_nState = DataIn.GetByte();
            // Cleared so a reused instance keeps only this message's targets; a count of 3 decodes
            // three entries before the string.
            m_QuestTargetSend.Clear();
            ushort questTargetSendCount = DataIn.GetUShort();
            for (int i = 0; i < questTargetSendCount; i++)
            {
                QuestTargetSend item = new QuestTargetSend();
                item.doDecode(DataIn);
                m_QuestTargetSend.Add(item);
            }
            // The string follows the whole list, so it is read only after every target is decoded,
            // and it is kept as raw text.
            m_strJsonProgress = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuestStateChange();
        }
    }
}

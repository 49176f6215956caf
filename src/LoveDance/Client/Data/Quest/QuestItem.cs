using System.Collections.Generic;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Network;

namespace LoveDance.Client.Data.Quest
{
    /// <summary>
    /// A quest the player has, with its state (a QuestState value) and the progress of its targets.
    /// </summary>
    public class QuestItem
    {
        public ushort m_nQuestID = 0;
        public byte m_nType = 0;
        public string m_strName = string.Empty;
        public byte m_nState = 0;
        public string m_strDes = string.Empty;
        public List<QuestTargetSend> m_listTarget = new List<QuestTargetSend>();
        public int m_nMoney = 0;
        public int m_nExp = 0;
        public string m_strJsonProgress = string.Empty;

        /// <summary>
        /// Id, state, a ushort count of targets and the targets.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nQuestID = DataIn.GetUShort();
            m_nState = DataIn.GetByte();
            m_listTarget.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                QuestTargetSend target = new QuestTargetSend();
                target.doDecode(DataIn);
                m_listTarget.Add(target);
            }
        }
    }
}

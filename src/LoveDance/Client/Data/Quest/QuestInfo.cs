using System.Collections.Generic;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Network;

namespace LoveDance.Client.Data.Quest
{
    /// <summary>
    /// One quest of the fresher quest list the server sends (GameMsg_S2C_SendFresherQuest).
    /// </summary>
    public class QuestInfo
    {
        public ushort m_nQuestID = 0;
        public byte m_nType = 0;
        public string m_strName = string.Empty;
        /// <summary>
        /// A QuestState value.
        /// </summary>
        public byte m_nState = 0;
        public string m_strDes = string.Empty;
        /// <summary>
        /// The count of m_listTarget.
        /// </summary>
        public byte m_nTargetCount = 0;
        public List<QuestTargetSend> m_listTarget = new List<QuestTargetSend>();
        public int m_nMoney = 0;
        public int m_nExp = 0;

        /// <summary>
        /// Id, type, name, state, description, the byte count of targets and the targets, money,
        /// exp.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nQuestID = DataIn.GetUShort();
            m_nType = DataIn.GetByte();
            m_strName = DataIn.GetPerfixString();
            m_nState = DataIn.GetByte();
            m_strDes = DataIn.GetPerfixString();

            m_listTarget.Clear();
            m_nTargetCount = DataIn.GetByte();
            for (int i = 0; i < m_nTargetCount; ++i)
            {
                QuestTargetSend target = new QuestTargetSend();
                target.doDecode(DataIn);
                m_listTarget.Add(target);
            }

            m_nMoney = DataIn.GetInt();
            m_nExp = DataIn.GetInt();
        }
    }
}

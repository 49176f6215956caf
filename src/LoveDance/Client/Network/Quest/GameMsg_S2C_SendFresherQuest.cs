/*
 * Server message for the fresher quests: an open flag, an error string and the current quest ID
 * come first. Two ushort-counted lists follow, QuestInfo entries and then CFresherQuestDoc
 * entries, decoded one after the other.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Quest;

namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// The fresher quests: whether they are open (or why not), the current one, the player's
    /// quests and their records.
    /// </summary>
    public class GameMsg_S2C_SendFresherQuest : GameMsgBase
    {
        public const GameMsgType Type = GameMsgType.MSG_S2C_SendFresherQuest;

        public bool m_bIsOpen = false;
        public string m_strError = string.Empty;
        public ushort m_bCurrentQuestID = 0;
        public List<QuestInfo> m_questList = new List<QuestInfo>();
        public List<CFresherQuestDoc> mListQuestDoc = new List<CFresherQuestDoc>();

        public GameMsg_S2C_SendFresherQuest()
            : base((int)Type)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The flag and the error string are both read every time, whatever the flag's value.
            m_bIsOpen = DataIn.GetBool();
            m_strError = DataIn.GetPerfixString();
            m_bCurrentQuestID = DataIn.GetUShort();
            m_questList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                QuestInfo info = new QuestInfo();
                info.doDecode(DataIn);
                m_questList.Add(info);
            }
            // Both lists are cleared before filling, so a reused instance holds only this
            // message's entries.
            mListQuestDoc.Clear();
            // The same count variable is reused here, and the second length is read only after
            // every QuestInfo has been consumed.
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                CFresherQuestDoc doc = new CFresherQuestDoc();
                doc.doDecode(DataIn);
                mListQuestDoc.Add(doc);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFresherQuest();
        }
    }
}

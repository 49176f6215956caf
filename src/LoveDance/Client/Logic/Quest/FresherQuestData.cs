/*
 * Holds the fresher quest list and its per-quest docs in static dictionaries keyed by quest id.
 * AddQuest rebuilds both from a full server sync, after which SetQuestState and UpdateQuest change
 * single quests as progress and reward messages arrive. Readers get quests by id, all quests
 * sorted by id, the count of UnAward quests, and whether any quest up to the current one is still
 * Doing. After the sync, only the first target of a quest is ever updated.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Data;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Quest;

namespace LoveDance.Client.Logic.Quest
{
    /// <summary>
    /// 新手任务
    /// </summary>
    public class FresherQuestData
    {
        public static bool m_bIsOpen = false;
        public static string m_strError = string.Empty;
        /// <summary>
        /// Id of the player's current fresher quest from the last sync; HasDoingCur compares quest
        /// ids against it.
        /// </summary>
        public static ushort m_CurrentQuest = 0;
        static Dictionary<ushort, QuestItem> mFresherQuestInfo = new Dictionary<ushort, QuestItem>();
        static Dictionary<ushort, CFresherQuestDoc> mDicFresherDoc = new Dictionary<ushort, CFresherQuestDoc>();

        public static void AddQuest(GameMsg_S2C_SendFresherQuest msgList)
        {
            // A null message, such as the handler's as-cast yields for another type, leaves all
            // data untouched.
            if (msgList != null)
            {
                // The quest dictionary is cleared first so a sync fully replaces the previous
                // quest set rather than merging into it.
                mFresherQuestInfo.Clear();
                m_strError = string.Empty;

                m_bIsOpen = msgList.m_bIsOpen;
                m_strError = msgList.m_strError;
                m_CurrentQuest = msgList.m_bCurrentQuestID;
                for (int i = 0; i < msgList.m_questList.Count; i++)
                {
                    QuestInfo info = msgList.m_questList[i];
                    QuestItem item = new QuestItem();
                    item.m_nQuestID = info.m_nQuestID;
                    item.m_nType = info.m_nType;
                    item.m_strName = info.m_strName;
                    item.m_nState = info.m_nState;
                    item.m_strDes = info.m_strDes;

                    // Reads m_nTargetCount entries from m_listTarget and copies each non-null
                    // target into a new QuestTargetSend, so the stored item does not share target
                    // objects with the message.
                    for (int j = 0; j < info.m_nTargetCount; j++)
                    {
                        QuestTargetSend targetInfo = info.m_listTarget[j];
                        if (targetInfo != null)
                        {
                            QuestTargetSend targetSend = new QuestTargetSend();
                            targetSend.m_ntype = targetInfo.m_ntype;
                            targetSend.m_nItem = targetInfo.m_nItem;
                            targetSend.m_nRequireCount = targetInfo.m_nRequireCount;
                            targetSend.m_nCompleteCount = targetInfo.m_nCompleteCount;
                            item.m_listTarget.Add(targetSend);
                        }
                    }

                    item.m_nMoney = info.m_nMoney;
                    item.m_nExp = info.m_nExp;

                    // If the message repeats a quest id, the later entry replaces the earlier one.
                    if (!mFresherQuestInfo.ContainsKey(item.m_nQuestID))
                    {
                        mFresherQuestInfo.Add(item.m_nQuestID, item);
                    }
                    else
                    {
                        mFresherQuestInfo[item.m_nQuestID] = item;
                    }
                }

                AddQuestDocData(msgList.mListQuestDoc);
            }
        }

        /// <summary>
        /// Rebuilt from scratch on each sync; as with quests, a repeated quest id keeps the last
        /// doc.
        /// </summary>
        private static void AddQuestDocData(List<CFresherQuestDoc> freshDoc)
        {
            mDicFresherDoc.Clear();
            for (int i = 0; i < freshDoc.Count; i++)
            {
                if (!mDicFresherDoc.ContainsKey(freshDoc[i].m_QuestID))
                {
                    mDicFresherDoc.Add(freshDoc[i].m_QuestID, freshDoc[i]);
                }
                else
                {
                    mDicFresherDoc[freshDoc[i].m_QuestID] = freshDoc[i];
                }
            }
        }

        public static CFresherQuestDoc GetQuestDocByID(ushort nID)
        {
            if (mDicFresherDoc.ContainsKey(nID))
            {
                return mDicFresherDoc[nID];
            }

            return null;
        }

        public static QuestItem GetQuestByID(ushort nID)
        {
            if (mFresherQuestInfo.ContainsKey(nID))
                return mFresherQuestInfo[nID];

            return null;
        }

        /// <summary>
        /// Besides storing the state, sets the first target's complete count to its required count
        /// whatever the state is, e.g. required 5 and count 2 becomes 5. Unknown ids are ignored.
        /// </summary>
        public static void SetQuestState(ushort nID, byte nState)
        {
            if (mFresherQuestInfo.ContainsKey(nID))
            {
                QuestItem quest = mFresherQuestInfo[nID];
                quest.m_nState = nState;

                if (quest.m_listTarget.Count > 0)
                {
                    quest.m_listTarget[0].m_nCompleteCount = quest.m_listTarget[0].m_nRequireCount;
                }
            }
        }

        /// <summary>
        /// Derives the state from the first target: with required 5, a count of 7 stores 5 and
        /// UnAward, and a count of 3 stores 3 and Doing. A quest with no targets gets state None.
        /// </summary>
        public static void UpdateQuest(ushort nID, int CompleteCount)
        {
            if (mFresherQuestInfo.ContainsKey(nID))
            {
                QuestItem quest = mFresherQuestInfo[nID];
                QuestState nState = QuestState.None;
                if (quest.m_listTarget.Count > 0)
                {
                    if (CompleteCount >= quest.m_listTarget[0].m_nRequireCount)
                    {
                        quest.m_listTarget[0].m_nCompleteCount = quest.m_listTarget[0].m_nRequireCount;
                        nState = QuestState.UnAward;
                    }
                    else
                    {
                        quest.m_listTarget[0].m_nCompleteCount = (uint)CompleteCount;
                        nState = QuestState.Doing;
                    }
                }

                quest.m_nState = (byte)nState;
            }
        }

        public static List<QuestItem>  GetQuests()
        {
            List<QuestItem> listAll = OrderQuestList(mFresherQuestInfo);

            return listAll;
        }

        /// <summary>
        /// Copies the keys, sorts them ascending and reads the items in that order, so ids 12, 3, 7
        /// come back as 3, 7, 12. Each call returns a new list.
        /// </summary>
        private static List<QuestItem> OrderQuestList(Dictionary<ushort, QuestItem> dic)
        {
            List<QuestItem> list = new List<QuestItem>();

            List<ushort> key = new List<ushort>();
            foreach (ushort subID in dic.Keys)
            {
                key.Add(subID);
            }

            key.Sort();

            for (int i = key.Count, j = 0; j < i; ++j)
            {
                list.Add(dic[key[j]]);
            }

            return list;
        }

        /// <summary>
        /// Clears the open flag and both dictionaries; m_strError and m_CurrentQuest keep their
        /// last values.
        /// </summary>
        public static void ClearFresherQuestData()
        {
            m_bIsOpen = false;
            mFresherQuestInfo.Clear();
            mDicFresherDoc.Clear();
        }

        public static int GetUnAwardCount()
        {
            int nCount = 0;
            foreach (var item in mFresherQuestInfo.Values)
            {
                if (item.m_nState == (byte)QuestState.UnAward)
                    nCount++;
            }
            return nCount;
        }

        /// <summary>
        /// True if any quest with an id at or below m_CurrentQuest is Doing; e.g. with current 5,
        /// quest 4 in Doing gives true, but quest 6 in Doing does not.
        /// </summary>
        public static bool HasDoingCur()
        {
            foreach (var item in mFresherQuestInfo.Values)
            {
                if (item.m_nQuestID <= m_CurrentQuest && item.m_nState == (byte)QuestState.Doing)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the doc's normal reward first and its VIP reward second. The quest's doc must
        /// have been loaded by the last sync, since the dictionary indexer throws
        /// KeyNotFoundException for an unknown id.
        /// </summary>
        public static List<RewardItemAndMoney> GetQuestRewards(LoveDance.Client.Data.Quest.QuestItem qItem)
        {
            List<RewardItemAndMoney> list = new List<RewardItemAndMoney>();
            RewardItemAndMoney rewards = mDicFresherDoc[qItem.m_nQuestID].m_RewardItem;
            RewardItemAndMoney vipRewards = mDicFresherDoc[qItem.m_nQuestID].m_VipRewardItem;
            list.Add(rewards);
            list.Add(vipRewards);
            return list;
        }
    }
}

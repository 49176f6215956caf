/*
 * Keeps two static stores, both keyed by quest id. One is the quest table, decoded from server
 * binary that arrives in parts. The other is the player's own quests. The table must be loaded
 * before the quest list arrives, because AddQuest reads each quest's record for its type, name,
 * description, minimum level and guide step. Kind lookups map a record's type onto the window
 * tabs, and the reward methods read a record's plain or lucky reward and filter its items by sex.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Quest;

namespace LoveDance.Client.Logic.Quest
{
    /// <summary>
    /// The player's quests (from the server's list and state messages) and the quest table
    /// (static records, sent in parts).
    /// </summary>
    public static class QuestData
    {
        /// <summary>
        /// The tabs of the quest window, one per eQuestTypeNew from Grow on; MAX means none.
        /// </summary>
        public enum EKindType
        {
            MAIN = 0,
            DAILY,
            ACTIVITY,
            GUIDE,
            CUSTOM,
            MAX,
        }

        /// <summary>
        /// The player's quests. A later quest with the same id replaces the earlier one.
        /// </summary>
        private static Dictionary<ushort, QuestItem> s_Quests = new Dictionary<ushort, QuestItem>();
        private static Dictionary<ushort, CQuestDocNew> s_Docs = new Dictionary<ushort, CQuestDocNew>();
        /// <summary>
        /// Bytes of the parts received so far; emptied once the last part has been decoded.
        /// </summary>
        private static List<byte> s_QuestBin = new List<byte>();
        /// <summary>
        /// Set only by UpdateNewQuestCount and zeroed by ClearQuestCache.
        /// </summary>
        private static int s_nUnRewardCount = 0;

        #region quest table
        /// <summary>
        /// Collects the parts; the table is read when the last part arrives.
        /// </summary>
        public static void RecvQuestData(byte[] binData, bool lastPack)
        {
            // Parts are appended in arrival order, so they must come in sequence for the joined
            // bytes to decode.
            s_QuestBin.AddRange(binData);
            if (lastPack)
            {
                LoadQuestDocs(s_QuestBin.ToArray());
                s_QuestBin.Clear();
            }
        }

        /// <summary>
        /// A ushort count of records, then the records (CQuestDocNew.doDecode).
        /// </summary>
        public static void LoadQuestDocs(byte[] binData)
        {
            NetReadBuffer reader = new NetReadBuffer(binData);
            ushort count = reader.GetUShort();
            for (int i = 0; i < count; i++)
            {
                CQuestDocNew doc = new CQuestDocNew();
                doc.doDecode(reader);
                // Records are keyed by their own ID, and a repeated ID keeps the later record.
                // Records from earlier loads stay unless ClearQuestStaticBinData has run.
                s_Docs[doc.BaseInfo.ID] = doc;
            }
        }

        public static void ClearQuestStaticBinData()
        {
            s_QuestBin.Clear();
            s_Docs.Clear();
        }

        public static CQuestDocNew GetLocalDataByID(ushort nID)
        {
            CQuestDocNew doc = null;
            s_Docs.TryGetValue(nID, out doc);
            return doc;
        }
        #endregion

        #region the player's quests
        /// <summary>
        /// Replaces the quest list; quests whose minimum level the role has not reached are left out.
        /// </summary>
        public static void AddQuest(GameMsg_S2C_GetQuestList msg, ushort roleLevel)
        {
            // The whole list is dropped first, so quests missing from this message disappear.
            s_Quests.Clear();
            for (int i = 0; i < msg.m_listQuest.Count; i++)
            {
                AddQuest(msg.m_listQuest[i], roleLevel);
            }
        }

        public static void AddQuest(GameMsg_S2C_AcceptQuestResult msg, ushort roleLevel)
        {
            // Only the id and state come from the message. The type, name and description are
            // filled from the table by the private AddQuest.
            QuestItem item = new QuestItem();
            item.m_nQuestID = msg.m_nQuestID;
            item.m_nState = msg.m_nState;
            AddQuest(item, roleLevel);
        }

        /// <summary>
        /// A quest whose record carries a guide step, and whose reward is not taken yet, becomes the
        /// current guide step.
        /// </summary>
        private static void AddQuest(QuestItem item, ushort roleLevel)
        {
            CQuestDocNew doc = GetLocalDataByID(item.m_nQuestID);
            // A quest with no record is still kept, but without a type, name or description, and
            // without the level check.
            if (doc != null)
            {
                // For example, a record with minimum level 20 and a role at level 15 is skipped
                // entirely: it is neither stored nor guided.
                if (doc.BaseInfo.LevelMin > roleLevel)
                {
                    return;
                }
                item.m_nType = doc.BaseInfo.Type;
                item.m_strName = doc.BaseInfo.Name;
                item.m_strDes = doc.BaseInfo.Description;
            }
            s_Quests[item.m_nQuestID] = item;

            // A quest whose reward has already been taken does not start a guide step.
            if (doc != null && doc.Guide != null && item.m_nState != (byte)QuestState.Qs_HaveReward)
            {
                NewGuideData.SetNewGuideStep(item.m_nQuestID, item.m_nState, doc.Guide, true);
            }
        }

        public static void SetQuestState(ushort nID, byte nState)
        {
            QuestItem item = GetQuestByID(nID);
            if (item != null)
            {
                item.m_nState = nState;
            }
            // The guide check runs even when the quest is not in the list.
            NewGuideData.CheckNewGuideStep(nID, nState);
        }

        public static void SetQuestState(ushort nID, byte nState, List<QuestTargetSend> targets, string jsonProgress)
        {
            QuestItem item = GetQuestByID(nID);
            if (item != null)
            {
                // Targets are replaced whole, not merged. For an unknown id, only the guide check
                // in SetQuestState has any effect.
                item.m_listTarget.Clear();
                item.m_listTarget.AddRange(targets);
                item.m_strJsonProgress = jsonProgress;
            }
            SetQuestState(nID, nState);
        }

        public static QuestItem GetQuestByID(ushort nID)
        {
            QuestItem item = null;
            s_Quests.TryGetValue(nID, out item);
            return item;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it; the ids come in dictionary order.
        /// </summary>
        public static void GetQuests(ref List<ushort> listIDs)
        {
            listIDs.AddRange(s_Quests.Keys);
        }

        public static void ClearQuestCache()
        {
            s_Quests.Clear();
            s_nUnRewardCount = 0;
        }

        /// <summary>
        /// How many quests wait for their reward to be taken; the player board lights its tip by it.
        /// </summary>
        public static void UpdateNewQuestCount(ushort nCount)
        {
            s_nUnRewardCount = nCount;
        }

        public static bool HasUnQuestReward()
        {
            return s_nUnRewardCount > 0;
        }
        #endregion

        #region kinds
        public static EKindType GetMissionKindTypeByID(ushort nID)
        {
            CQuestDocNew doc = GetLocalDataByID(nID);
            // Quests without a record, and types at or below Invalid or above Custom, count as no
            // tab.
            if (doc == null || doc.BaseInfo.Type <= (byte)eQuestTypeNew.eQuestTypeNew_Invalid || doc.BaseInfo.Type > (byte)eQuestTypeNew.eQuestTypeNew_Custom)
            {
                return EKindType.MAX;
            }
            // Subtracting Grow makes Grow tab 0, MAIN, and each later type the next tab.
            return (EKindType)(doc.BaseInfo.Type - (byte)eQuestTypeNew.eQuestTypeNew_Grow);
        }

        /// <summary>
        /// The ids of the player's quests of a kind, in id order; empty, never null.
        /// </summary>
        public static List<ushort> Get_KindList(EKindType eKind)
        {
            List<ushort> list = new List<ushort>();
            // Each id looks up its record again, so a quest without a record only ever falls in
            // MAX.
            foreach (ushort id in s_Quests.Keys)
            {
                if (GetMissionKindTypeByID(id) == eKind)
                {
                    list.Add(id);
                }
            }
            list.Sort();
            return list;
        }

        public static bool HasMissionFinishInKind(EKindType eKind)
        {
            List<ushort> list = Get_KindList(eKind);
            for (int i = 0; i < list.Count; i++)
            {
                // A quest in state Qs_End counts as finished. The id is sure to be in s_Quests,
                // because the list was built from its keys.
                if (s_Quests[list[i]].m_nState == (byte)QuestState.Qs_End)
                {
                    return true;
                }
            }
            return false;
        }

        public static string SwitchKindName(EKindType eKind)
        {
            // The tab's label is the tips entry keyed by the enum name, e.g. Quest_Kind_DAILY.
            return SystemTips.GetTipsContent("Quest_Kind_" + eKind.ToString());
        }
        #endregion

        #region rewards
        public static bool GetMissionRewardList_Numerical(ushort nID, bool isLucky, out List<Quest_Reward_Type> types, out List<int> values)
        {
            types = null;
            values = null;
            CQuestDocNew doc = GetLocalDataByID(nID);
            if (doc == null)
            {
                return false;
            }
            // The lucky flag picks the reward block. The out lists are the record's own lists, not
            // copies, so editing them edits the table.
            CQuestDocNew.CReward reward = isLucky ? doc.LuckyReward : doc.Reward;
            types = reward.m_Types;
            values = reward.m_Values;
            return true;
        }

        /// <summary>
        /// The item rewards meant for the role's sex.
        /// </summary>
        public static bool GetMissionRewardList_Item(ushort nID, bool isLucky, bool isBoy, out List<CQuestItem> items)
        {
            items = null;
            CQuestDocNew doc = GetLocalDataByID(nID);
            if (doc == null)
            {
                return false;
            }
            items = new List<CQuestItem>();
            // Sex is 1 for a boy and 2 otherwise; an item with sex 0 goes to both.
            byte sex = isBoy ? (byte)1 : (byte)2;
            foreach (CQuestItem item in (isLucky ? doc.LuckyReward : doc.Reward).m_Items)
            {
                if (item.m_nSex == 0 || item.m_nSex == sex)
                {
                    items.Add(item);
                }
            }
            return true;
        }

        /// <summary>
        /// A VIP reward type counts as its base type (8 below it).
        /// </summary>
        public static ItemNumerical_Type GetItemTypeFromRewardType(Quest_Reward_Type eType)
        {
            // Types from Quest_VipReward_Exp up to, but not including, Quest_Reward_MAX move down
            // by 8 before the switch. All other types pass through unchanged.
            if (eType >= Quest_Reward_Type.Quest_VipReward_Exp && eType < Quest_Reward_Type.Quest_Reward_MAX)
            {
                eType -= 8;
            }
            switch (eType)
            {
                case Quest_Reward_Type.Quest_Reward_Exp: return ItemNumerical_Type.EXP;
                case Quest_Reward_Type.Quest_Reward_Money: return ItemNumerical_Type.Money;
                case Quest_Reward_Type.Quest_Reward_Honor: return ItemNumerical_Type.Honor;
                case Quest_Reward_Type.Quest_Reward_Contribution: return ItemNumerical_Type.Contribution;
                case Quest_Reward_Type.Quest_Reward_VipValue: return ItemNumerical_Type.VipValue;
                case Quest_Reward_Type.Quest_Reward_Intimacy: return ItemNumerical_Type.Intimacy;
                case Quest_Reward_Type.Quest_Reward_BindMCoin: return ItemNumerical_Type.MBCoin;
            }
            // Any type the switch does not list gives None.
            return ItemNumerical_Type.None;
        }

        public static List<RewardItemElem> TurnMissionRewardToCommonItem(List<CQuestItem> items)
        {
            List<RewardItemElem> list = new List<RewardItemElem>();
            for (int i = 0; i < items.Count; i++)
            {
                RewardItemElem elem = new RewardItemElem();
                // The valid time goes to m_nMatune; the item id and count are copied as they are.
                // An empty input gives an empty list.
                elem.m_nItemID = items[i].m_nItemID;
                elem.m_nCount = items[i].m_nCount;
                elem.m_nMatune = items[i].m_nValidTime;
                list.Add(elem);
            }
            return list;
        }
        #endregion
    }
}

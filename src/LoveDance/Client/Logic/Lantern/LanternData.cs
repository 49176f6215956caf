/*
 * Holds the client's whole lantern state as static fields shared by the lantern windows and the
 * message handlers that fill them. Lookups walk the zone, stage, piece and friend lists in order
 * and return null when nothing matches. GetLanternStagePageList builds the stage pages and keeps
 * them, so GetCurZoneStagePageByIndex can find a stage's page later; the pages must be built
 * first. The stamina methods keep the accept list, the send list and the unsent count in step with
 * the friend list. The Clear methods each reset a separate group of fields.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;

namespace LoveDance.Client.Logic.Lantern
{
    /// <summary>
    /// The player's lantern journey: the plot and zone chosen, the zone and stage shown, crystals
    /// and star dust, pieces, the result of the last stage, the best place reached, the story
    /// being told and the stamina exchanged with friends.
    /// </summary>
    public static partial class LanternData
    {
        // 剧情选择
        public static bool m_IsChooseMainPlot = false;
        public static bool m_IsChooseThemedPlot = false;
        public static bool m_HasNewMainStage = false;
        public static bool m_HasNewThemedStage = false;
        public static byte m_ChoosedZone = 0;
        public static byte m_ChoosedStage = 0;
        public static byte m_NewActivedStage = 0;
        /// <summary>
        /// Brief info for each zone; GetZoneBriefInfoByIndex searches it by m_ZoneIndex.
        /// </summary>
        public static List<LanternInstanceZoneBriefInfo> m_InstanceZoneList = new List<LanternInstanceZoneBriefInfo>();
        /// <summary>
        /// The zone whose stages are shown. While it is null, stage lookups and paging find
        /// nothing.
        /// </summary>
        public static LanternInstanceZoneInfo m_CurZoneInfo = null;
        public static LanternStageInfo m_CurStageInfo = null;
        public static LanternZoneWndParam m_TempParam = null;
        public static List<string> m_ListMainStagePicName = new List<string>();
        public static List<string> m_ListThemedStagePicName = new List<string>();
        public static List<string> m_ListTotlePicName = new List<string>();

        // 水晶、星尘、碎片
        public static int m_CurCrystalCount = 0;
        public static int m_MaxCrystalCount = 0;
        public static float m_CrystalCountdown = 0f;
        public static int m_CrystalTradeVipMaxCount = 0;
        public static int m_CrystalTradeVipCurCount = 0;
        public static int m_StarDustCount = 0;
        public static string m_StarDustName = string.Empty;
        public static bool m_StarDustStroy = false;
        public static uint m_StarCount = 0;
        public static bool m_SweepSwitch = false;
        public static uint m_SweepTicketId = 0;
        public static List<uint> m_StageHelpPropList = new List<uint>();
        public static List<LanternPieceInfo> m_PieceList = new List<LanternPieceInfo>();

        // 关卡结算
        public static bool m_IsSuc = false;
        public static byte m_Star = 0;
        public static uint m_Exp = 0;
        public static int m_Money = 0;
        public static bool m_HasEndStroy = false;
        public static List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public static List<LanternPieceRewardInfo> m_PieceRewardList = new List<LanternPieceRewardInfo>();
        public static List<LanternStageEndInfo> m_PlayerScore = new List<LanternStageEndInfo>();
        public static List<LanternTargetInfo> m_TargetInfo = new List<LanternTargetInfo>();

        // 排名
        public static int m_MyRank = 0;
        public static byte m_MyBestZone = 0;
        public static byte m_MyBestStage = 0;
        public static string m_MyBestZoneName = string.Empty;
        public static string m_MyBestStageName = string.Empty;

        // 剧情
        public static List<byte> m_StroyNpcList = new List<byte>();
        public static List<LanternStroyInfo> m_StroyLineList = new List<LanternStroyInfo>();

        // 体力
        public static int m_nDailyMaxGetVitNum = 0;
        public static int m_nGetVitNum = 0;
        public static int m_nOnceGetVitNum = 0;
        public static int m_nGiveGetVitResetTime = 0;
        public static List<LanternVitFriendInfo> m_VitFriendList = new List<LanternVitFriendInfo>();
        public static List<uint> m_AcceptIdList = new List<uint>();
        public static List<uint> m_SendIdList = new List<uint>();
        public static int m_SendIdCount = 0;

        /// <summary>
        /// The pages from the last GetLanternStagePageList call. They are replaced, not merged,
        /// each time that method runs.
        /// </summary>
        private static List<LanternZoneStagePageInfo> s_StagePageList = new List<LanternZoneStagePageInfo>();

        /// <summary>
        /// Counts friends whose stamina gift still waits to be accepted.
        /// </summary>
        public static int AlertCount
        {
            get { return m_AcceptIdList.Count; }
        }

        public static int RemainVipTradeCount
        {
            // Never negative: with a max of 5 and 7 used it returns 0, and with 5 and 2 it returns
            // 3.
            get { return m_CrystalTradeVipMaxCount > m_CrystalTradeVipCurCount ? m_CrystalTradeVipMaxCount - m_CrystalTradeVipCurCount : 0; }
        }

        public static LanternZoneStageBriefInfo GetStageBriefInfoByIndex(byte stageIndex)
        {
            // Without a current zone no stage can match, so the method returns null.
            if (m_CurZoneInfo != null)
            {
                // Returns the first stage with that index; any later duplicate is never reached.
                for (int i = 0; i < m_CurZoneInfo.m_StageList.Count; i++)
                {
                    if (m_CurZoneInfo.m_StageList[i].m_StageIndex == stageIndex)
                    {
                        return m_CurZoneInfo.m_StageList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True when the current zone holds a stage with this index.
        /// </summary>
        public static bool CheckLanternStageByIndex(byte stageIndex)
        {
            return GetStageBriefInfoByIndex(stageIndex) != null;
        }

        public static LanternInstanceZoneBriefInfo GetZoneBriefInfoByIndex(byte zoneIndex)
        {
            for (int i = 0; i < m_InstanceZoneList.Count; i++)
            {
                if (m_InstanceZoneList[i].m_ZoneIndex == zoneIndex)
                {
                    return m_InstanceZoneList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The stages of the current zone cut into pages of perPage, in zone order.
        /// </summary>
        public static List<LanternZoneStagePageInfo> GetLanternStagePageList(int perPage)
        {
            List<LanternZoneStagePageInfo> pageList = new List<LanternZoneStagePageInfo>();
            // A perPage of zero or less, or no current zone, gives an empty list. That empty list
            // also replaces the stored pages.
            if (m_CurZoneInfo != null && perPage > 0)
            {
                for (int i = 0; i < m_CurZoneInfo.m_StageList.Count; i++)
                {
                    // A new page starts every perPage stages. With perPage 4 and 10 stages, i = 0,
                    // 4 and 8 open pages 0, 1 and 2, holding 4, 4 and 2 stages.
                    if (i % perPage == 0)
                    {
                        LanternZoneStagePageInfo page = new LanternZoneStagePageInfo();
                        page.m_Page = i / perPage;
                        pageList.Add(page);
                    }
                    // The stage goes on the last page opened, which always exists because i = 0
                    // opens the first one.
                    pageList[pageList.Count - 1].m_PageStageList.Add(m_CurZoneInfo.m_StageList[i]);
                }
            }
            // Stored so that GetCurZoneStagePageByIndex reads these same pages.
            s_StagePageList = pageList;
            return pageList;
        }

        /// <summary>
        /// The page, of the pages last made by GetLanternStagePageList, that holds a stage; 0 when
        /// none does.
        /// </summary>
        public static int GetCurZoneStagePageByIndex(byte stageIndex)
        {
            // Searches the pages in order and returns the first match. A stage that is not found
            // gives 0, the same as a stage on the first page.
            for (int i = 0; i < s_StagePageList.Count; i++)
            {
                for (int j = 0; j < s_StagePageList[i].m_PageStageList.Count; j++)
                {
                    if (s_StagePageList[i].m_PageStageList[j].m_StageIndex == stageIndex)
                    {
                        return s_StagePageList[i].m_Page;
                    }
                }
            }
            return 0;
        }

        public static LanternPieceInfo GetPieceInfoByIndex(byte pieceIndex)
        {
            for (int i = 0; i < m_PieceList.Count; i++)
            {
                if (m_PieceList[i].m_PieceIndex == pieceIndex)
                {
                    return m_PieceList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the count rather than adding to it. An unknown piece index changes nothing.
        /// </summary>
        public static void ResetLanternPieceInfoByIndex(byte pieceIndex, uint pieceCount)
        {
            LanternPieceInfo info = GetPieceInfoByIndex(pieceIndex);
            if (info != null)
            {
                info.m_PieceCount = pieceCount;
            }
        }

        /// <summary>
        /// The best zone and stage names are not touched here.
        /// </summary>
        public static void RefreshMyLanternRank(int myRank, byte bestZone, byte bestStage)
        {
            m_MyRank = myRank;
            m_MyBestZone = bestZone;
            m_MyBestStage = bestStage;
        }

        public static LanternVitFriendInfo GetFriendInfoById(uint roleID)
        {
            for (int i = 0; i < m_VitFriendList.Count; i++)
            {
                if (m_VitFriendList[i].m_nFriendRoleID == roleID)
                {
                    return m_VitFriendList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Friends who gave stamina wait in the accept list; every friend is in the send list, and
        /// m_SendIdCount counts those not given to yet.
        /// </summary>
        public static void SetLanternVitFriendInfo(GameMsg_S2C_GetFriendContactInfoResult msg)
        {
            m_nDailyMaxGetVitNum = msg.m_nDailyMaxGetVitNum;
            m_nGetVitNum = msg.m_nGetVitNum;
            m_nOnceGetVitNum = msg.m_nOnceGetVitNum;
            m_nGiveGetVitResetTime = msg.m_nGiveGetVitResetTime;
            // The message's list object itself is kept. Later changes to a friend's info therefore
            // edit that same list.
            m_VitFriendList = msg.m_FriendList;
            // Both id lists are rebuilt from scratch so they match the new friend list.
            m_AcceptIdList.Clear();
            m_SendIdList.Clear();
            for (int i = 0; i < m_VitFriendList.Count; i++)
            {
                // A positive m_nGetVitNum marks a friend whose gift is waiting. Every friend goes
                // to the send list, whatever their state.
                if (m_VitFriendList[i].m_nGetVitNum > 0)
                {
                    m_AcceptIdList.Add(m_VitFriendList[i].m_nFriendRoleID);
                }
                m_SendIdList.Add(m_VitFriendList[i].m_nFriendRoleID);
            }
            CountSendIds();
        }

        /// <summary>
        /// Recounts from the whole friend list each time instead of adjusting the old value.
        /// m_SendIdCount therefore always equals the number of friends whose m_nGiveVitNum is 0.
        /// </summary>
        static void CountSendIds()
        {
            m_SendIdCount = 0;
            for (int i = 0; i < m_VitFriendList.Count; i++)
            {
                if (m_VitFriendList[i].m_nGiveVitNum == 0)
                {
                    m_SendIdCount++;
                }
            }
        }

        public static void ChangeSendList(List<uint> sendSucIdList)
        {
            // Marks each successful id as given by setting 1. Ids not in the friend list are
            // skipped, and the count is redone afterwards.
            for (int i = 0; i < sendSucIdList.Count; i++)
            {
                LanternVitFriendInfo info = GetFriendInfoById(sendSucIdList[i]);
                if (info != null)
                {
                    info.m_nGiveVitNum = 1;
                }
            }
            CountSendIds();
        }

        /// <summary>
        /// Accepted and refused friends both leave the accept list; each accepted one adds one
        /// gift's stamina to today's count.
        /// </summary>
        public static void ChangeAcceptList(List<uint> acceptSucIdList, Dictionary<uint, ushort> acceptFailIdDic)
        {
            for (int i = 0; i < acceptSucIdList.Count; i++)
            {
                // Remove takes out only the first copy of an id and ignores ids not in the list.
                m_AcceptIdList.Remove(acceptSucIdList[i]);
                LanternVitFriendInfo info = GetFriendInfoById(acceptSucIdList[i]);
                if (info != null)
                {
                    info.m_nGetVitNum = 0;
                }
                // Added once per accepted id, even when that friend is not found. Two accepted ids
                // with a per-gift amount of 5 raise today's count by 10.
                m_nGetVitNum += m_nOnceGetVitNum;
            }
            // Refused ids leave the accept list too, but add nothing to today's count. The
            // dictionary's values are never read.
            foreach (uint failId in acceptFailIdDic.Keys)
            {
                m_AcceptIdList.Remove(failId);
            }
        }

        public static void OnQuickFinishParcloseSuc(GameMsg_S2C_QuickFinishParcloseSuc msg)
        {
            m_CurCrystalCount = msg.m_CurCrystal;
            // The sweep count goes to the stage in m_ChoosedStage within the current zone. If that
            // stage is not found, only the crystal count changes.
            LanternZoneStageBriefInfo info = GetStageBriefInfoByIndex(m_ChoosedStage);
            if (info != null)
            {
                info.m_CurSweepCount = msg.m_CurSweepCount;
            }
        }

        public static void SerializeVipBuyCrystalInfo(GameMsg_S2C_GetVipBuyCrystalInfoResult msg)
        {
            m_CrystalTradeVipMaxCount = msg.m_CrystalTradeVipMaxCount;
            m_CrystalTradeVipCurCount = msg.m_CrystalTradeVipCurCount;
        }

        /// <summary>
        /// The lists get new instances rather than being cleared, so a list handed out earlier
        /// keeps its old contents.
        /// </summary>
        public static void ClearLanternStageEndData()
        {
            m_IsSuc = false;
            m_Star = 0;
            m_Exp = 0;
            m_Money = 0;
            m_HasEndStroy = false;
            m_RewardList = new List<RewardItemElem>();
            m_PieceRewardList = new List<LanternPieceRewardInfo>();
            m_PlayerScore = new List<LanternStageEndInfo>();
            m_TargetInfo = new List<LanternTargetInfo>();
        }

        public static void ClearLanternStoryData()
        {
            m_StroyNpcList = new List<byte>();
            m_StroyLineList = new List<LanternStroyInfo>();
        }

        public static void ClearLanternCrystalInfo()
        {
            m_CrystalTradeVipMaxCount = 0;
            m_CrystalTradeVipCurCount = 0;
        }

        /// <summary>
        /// Leaving the lantern world: what was chosen and shown is forgotten; crystals, pieces,
        /// rank and stamina stay until the next base info.
        /// </summary>
        public static void ClearLanternData()
        {
            m_IsChooseMainPlot = false;
            m_IsChooseThemedPlot = false;
            m_ChoosedZone = 0;
            m_ChoosedStage = 0;
            m_NewActivedStage = 0;
            m_InstanceZoneList = new List<LanternInstanceZoneBriefInfo>();
            m_CurZoneInfo = null;
            m_CurStageInfo = null;
            m_TempParam = null;
            // m_HasNewMainStage, m_HasNewThemedStage, the picture name lists and the sweep fields
            // are not reset here.
            m_StarDustStroy = false;
            ClearLanternStageEndData();
            ClearLanternStoryData();
        }
    }
}

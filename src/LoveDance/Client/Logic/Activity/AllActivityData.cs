/*
 * Holds, in static fields, the activity infos from the server's full activity reply and the
 * ordered list the activity centre shows. SetAllActivities replaces the infos and rebuilds
 * m_AllActList from those whose IsShowActivity is true. ActivityLogic's reward handlers and the
 * helpers here then change entries of the stored infos in place. The three festival infos are not
 * part of the full reply: their own replies fill them and ClearFestivalCache resets them.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.Share;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;

namespace LoveDance.Client.Logic.Activity
{
    /// <summary>
    /// The activities the server last sent (GameMsg_S2C_GetAllActivitiesInfoSuc), and the list of
    /// the open ones, heaviest first, for the activity centre.
    /// </summary>
    public static class AllActivityData
    {
        /// <summary>
        /// SetAllActivities rebuilds and replaces this list. Each entry copies only the type,
        /// weight, hot flag and picture names of its info.
        /// </summary>
        public static List<AllActivityInfo> m_AllActList = new List<AllActivityInfo>();
        public static FresherRewardData m_FresherRewardDataInfo = new FresherRewardData();
        public static ChargeRewardActivityInfo m_ChargeRewardInfo = new ChargeRewardActivityInfo();
        public static ItemRewardActivityInfo m_ItemRewardInfo = new ItemRewardActivityInfo();
        public static PlainTextActivityInfo m_PlainTextInfo = new PlainTextActivityInfo();
        public static HourlyOnlineActivityInfo m_HourlyOnlineInfo = new HourlyOnlineActivityInfo();
        public static OnLineTimeRewardInfo m_OnLineTimeInfo = new OnLineTimeRewardInfo();
        public static ProprietaryActivityInfo m_ProprietaryInfo = new ProprietaryActivityInfo();
        public static SpendRewardActivityInfo m_SpendRewardInfo = new SpendRewardActivityInfo();
        public static CMallShareActivityInfo m_MallShareActivitiInfo = new CMallShareActivityInfo(ActivityType.MallShare);
        public static CMallShareActivityInfo m_StudioShareActivitiInfo = new CMallShareActivityInfo(ActivityType.StudioShare);
        public static CumulativeSpendForMedalActivityInfo m_MedalSpendActivitiInfo = new CumulativeSpendForMedalActivityInfo();
        public static BuyItemGotMedalActivityInfo m_MedalBuyItemActivitiInfo = new BuyItemGotMedalActivityInfo();
        public static RedEnvelopeActivityInfo m_RedEnvelopeActivityInfo = new RedEnvelopeActivityInfo();
        public static FestivalFreeGiftInfo m_FreeGiftInfo = new FestivalFreeGiftInfo();
        public static FestivalWishInfo m_WishInfo = new FestivalWishInfo();
        public static FestivalActivityInfo m_BlessInfo = new FestivalActivityInfo();

        public static void SetAllActivities(GameMsg_S2C_GetAllActivitiesInfoSuc msg)
        {
            // The fresher data is replaced here but is not one of the activities gathered below,
            // so it never enters m_AllActList.
            m_FresherRewardDataInfo = msg.m_FresherRewardData;
            m_ChargeRewardInfo = msg.m_ChargeRewardInfo;
            m_ItemRewardInfo = msg.m_ItemRewardInfo;
            m_PlainTextInfo = msg.m_PlainTextInfo;
            m_HourlyOnlineInfo = msg.m_HourlyOnlineInfo;
            m_OnLineTimeInfo = msg.m_OnLineTimeInfo;
            m_ProprietaryInfo = msg.m_ProprietaryInfo;
            m_SpendRewardInfo = msg.m_SpendRewardInfo;
            m_MallShareActivitiInfo = msg.m_MallShareInfo;
            m_StudioShareActivitiInfo = msg.m_StudioShareInfo;
            m_MedalSpendActivitiInfo = msg.m_MedalSpendInfo;
            m_MedalBuyItemActivitiInfo = msg.m_MedalBuyItemInfo;
            m_RedEnvelopeActivityInfo = msg.m_RedEnvelopeInfo;

            m_AllActList.Clear();
            // Twelve infos are checked in this fixed order, which is also the tie order for equal
            // weights.
            CActivityCommonInfo[] all = new CActivityCommonInfo[] { m_ChargeRewardInfo, m_ItemRewardInfo, m_PlainTextInfo,
                m_HourlyOnlineInfo, m_OnLineTimeInfo, m_ProprietaryInfo, m_SpendRewardInfo, m_MallShareActivitiInfo, m_StudioShareActivitiInfo,
                m_MedalSpendActivitiInfo, m_MedalBuyItemActivitiInfo, m_RedEnvelopeActivityInfo };
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].IsShowActivity())
                {
                    AllActivityInfo info = new AllActivityInfo();
                    info.m_ActivityType = all[i].m_ActivityType;
                    info.m_Weight = all[i].m_Weight;
                    info.m_IsHot = all[i].m_IsHot;
                    info.m_HotPicName = all[i].m_HotPicName;
                    info.m_PictureName = all[i].m_PictureName;
                    m_AllActList.Add(info);
                }
            }
            // A stable sort by weight, heaviest first; equal weights keep the order above.
            List<AllActivityInfo> sorted = new List<AllActivityInfo>();
            // Each entry goes after every placed entry whose weight is at least its own. For
            // example, weights A5, B3, C5 in that order give A, then A B (5 ≥ 3), then A C B,
            // because C stops at B (3 < 5).
            foreach (AllActivityInfo info in m_AllActList)
            {
                int at = 0;
                while (at < sorted.Count && sorted[at].m_Weight >= info.m_Weight)
                {
                    at++;
                }
                sorted.Insert(at, info);
            }
            // m_AllActList now refers to a new list. A reference taken before the call still
            // points at the old one, cleared and refilled unsorted.
            m_AllActList = sorted;
        }

        /// <summary>
        /// The player's festival infos go; the festival window asks for them again.
        /// </summary>
        public static void ClearFestivalCache()
        {
            // New empty objects replace the festival infos, dropping whatever the festival replies
            // stored.
            m_FreeGiftInfo = new FestivalFreeGiftInfo();
            m_WishInfo = new FestivalWishInfo();
            m_BlessInfo = new FestivalActivityInfo();
        }

        public static void UpdateBuyItemGotMedal(int index, int currentCount)
        {
            // An index outside the reward list is ignored, and the count is overwritten, not added
            // to.
            if (index >= 0 && index < m_MedalBuyItemActivitiInfo.m_listReward.Count)
            {
                m_MedalBuyItemActivitiInfo.m_listReward[index].m_nCurrentCount = currentCount;
            }
        }

        public static void SetBuyItemGotMedalSuc(int index)
        {
            if (index >= 0 && index < m_MedalBuyItemActivitiInfo.m_listReward.Count)
            {
                m_MedalBuyItemActivitiInfo.m_listReward[index].m_bHasReceived = true;
            }
        }

        /// <summary>
        /// Entries are matched by m_nLevel rather than by position, and every entry with that level
        /// is marked.
        /// </summary>
        public static void SetSpendForMedalRewardSuc(int level)
        {
            foreach (CumulativeSpendForMedalRewardData data in m_MedalSpendActivitiInfo.m_listReward)
            {
                if (data.m_nLevel == level)
                {
                    data.m_bHasReceived = true;
                }
            }
        }
    }
}

/*
 * Routes nine server replies about activities into the static AllActivityData and
 * ActivityExtraData. The full activity list replaces every activity info at once through
 * SetAllActivities. The reward replies then mark single entries of those stored infos as taken, so
 * they find something only after the list has arrived. The three festival replies and the
 * extra-info reply each replace one object and set its m_HasSerialize flag. Every handler uses a
 * direct cast, which throws InvalidCastException if a message of another type reaches it.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;

namespace LoveDance.Client.Logic.Activity
{
    /// <summary>
    /// Keeps AllActivityData in step with the server's activity list.
    /// </summary>
    public class ActivityLogic : BaseLogic
    {
        public ActivityLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static ActivityLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ActivityLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, OnGetAllActivitiesInfoSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalFreeGiftInfoResult, OnGetFestivalFreeGiftInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalWishInfoResult, OnGetFestivalWishInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalBlessInfoResult, OnGetFestivalBlessInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetExtraActivityInfoResult, OnGetExtraActivityInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc, OnGetChargeRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc, OnGetSpendRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc, OnGetOnlineRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherRewardSuc, OnGetFresherRewardSuc);
        }

        private void OnGetAllActivitiesInfoSuc(GameMsgBase msg)
        {
            AllActivityData.SetAllActivities((GameMsg_S2C_GetAllActivitiesInfoSuc)msg);
        }

        private void OnGetChargeRewardSuc(GameMsgBase msg)
        {
            byte level = ((GameMsg_S2C_GetCumulativeRechargeRewardSuc)msg).m_nLevel;
            // The level is used directly as a list position, so level 2 marks the third entry. A
            // byte cannot be negative, so only the upper bound is checked, and an out-of-range
            // level is ignored.
            if (level < AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo.Count)
            {
                AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo[level].m_bAlreadyGet = true;
            }
        }

        private void OnGetSpendRewardSuc(GameMsgBase msg)
        {
            byte level = ((GameMsg_S2C_GetCumulativeSpendRewardSuc)msg).m_nLevel;
            // Here the level is matched against each entry's m_nIndex rather than its position.
            // Every matching entry is marked, and no match changes nothing.
            foreach (SpendRewardInfo info in AllActivityData.m_SpendRewardInfo.m_ListSpendInfo)
            {
                if (info.m_nIndex == level)
                {
                    info.m_bAlreadyGet = true;
                }
            }
        }

        /// <summary>
        /// The stage taken is marked, and the next one (0 when none is left) counts down from the time
        /// the server gives.
        /// </summary>
        private void OnGetOnlineRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetOnlineRewardSuc suc = (GameMsg_S2C_GetOnlineRewardSuc)msg;
            OnLineTimeRewardInfo info = AllActivityData.m_OnLineTimeInfo;
            foreach (OnLineTimeItem item in info.m_OnLineTimeList)
            {
                if (item.m_nIndex == suc.m_nIndex)
                {
                    item.m_bAlreadyGet = true;
                }
            }
            // The next stage and its countdown are set even when no item matched the taken index.
            info.m_CurIndex = suc.m_nNextIndex;
            info.m_CurTimeRemain = suc.m_nRemainTime;
        }

        private void OnGetFresherRewardSuc(GameMsgBase msg)
        {
            AllActivityData.m_FresherRewardDataInfo.UpdateInfo(((GameMsg_S2C_GetFresherRewardSuc)msg).m_nID);
        }

        private void OnGetFestivalFreeGiftInfo(GameMsgBase msg)
        {
            // The message's info object replaces the stored one wholesale and is then flagged so
            // it counts as received.
            AllActivityData.m_FreeGiftInfo = ((GameMsg_S2C_GetFestivalFreeGiftInfoResult)msg).m_FreeGiftInfo;
            AllActivityData.m_FreeGiftInfo.m_HasSerialize = true;
        }

        private void OnGetFestivalWishInfo(GameMsgBase msg)
        {
            AllActivityData.m_WishInfo = ((GameMsg_S2C_GetFestivalWishInfoResult)msg).m_WishInfo;
            AllActivityData.m_WishInfo.m_HasSerialize = true;
        }

        private void OnGetFestivalBlessInfo(GameMsgBase msg)
        {
            AllActivityData.m_BlessInfo = ((GameMsg_S2C_GetFestivalBlessInfoResult)msg).m_BlessInfo;
            AllActivityData.m_BlessInfo.m_HasSerialize = true;
        }

        private void OnGetExtraActivityInfo(GameMsgBase msg)
        {
            // Only m_AmuseSceneID is taken from the reply, and ActivityExtraData's own received
            // flag is set.
            ActivityExtraData.m_AmuseSceneID = ((GameMsg_S2C_GetExtraActivityInfoResult)msg).m_AmuseSceneID;
            ActivityExtraData.m_HasSerialize = true;
        }
    }
}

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
        }

        private void OnGetAllActivitiesInfoSuc(GameMsgBase msg)
        {
            AllActivityData.SetAllActivities((GameMsg_S2C_GetAllActivitiesInfoSuc)msg);
        }

        private void OnGetFestivalFreeGiftInfo(GameMsgBase msg)
        {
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
            ActivityExtraData.m_AmuseSceneID = ((GameMsg_S2C_GetExtraActivityInfoResult)msg).m_AmuseSceneID;
            ActivityExtraData.m_HasSerialize = true;
        }
    }
}

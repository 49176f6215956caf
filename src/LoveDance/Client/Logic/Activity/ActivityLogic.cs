using LoveDance.Client.Network;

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
        }

        private void OnGetAllActivitiesInfoSuc(GameMsgBase msg)
        {
            AllActivityData.SetAllActivities((GameMsg_S2C_GetAllActivitiesInfoSuc)msg);
        }
    }
}

/*
 * Routes five lantern server messages to static LanternData methods. RegistNetMessage binds each
 * message type to a private callback on the NetMsgObserver held by the base class. Each callback
 * casts the generic GameMsgBase to its concrete type and passes the whole message, or list fields
 * taken from it, on to LanternData. The class adds no fields of its own, so every result ends up
 * in LanternData.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Common;

namespace LoveDance.Client.Logic.Lantern
{
    public class LanternLogic : BaseLogic
    {
        public LanternLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public override void RegistNetMessage()
        {
            // Keeps whatever the base class registers before the lantern handlers are added.
            base.RegistNetMessage();

            // Get Firend Contact info response result
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFriendContactInfoResult, OnGetFriendContactInfoResult);

            // Give VIT To Friend Result
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GiveVitToFriendResult, OnGiveVitToFriendResult);

            // GetVitFromFrined
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVitFromFrined, OnGetVitFromFrinedResult);

            // QuickFuld
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuickFinishParcloseSuc, OnQuickFinishParcloseSuc);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult, OnGetVipBuyCrystalInfoResult);
        }


        public static LanternLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new LanternLogic(netObserver);
        }


        private void OnGetFriendContactInfoResult(GameMsgBase msg)
        {
            // The cast is direct, so a message of another type under this id throws
            // InvalidCastException instead of becoming null.
            GameMsg_S2C_GetFriendContactInfoResult castmsg = (GameMsg_S2C_GetFriendContactInfoResult)msg;
            LanternData.SetLanternVitFriendInfo(castmsg);
        }


        private void OnGiveVitToFriendResult(GameMsgBase msg)
        {
            GameMsg_S2C_GiveVitToFriendResult castmsg = (GameMsg_S2C_GiveVitToFriendResult)msg;
            // A direct cast turns only a null msg into null, so this check skips the update just
            // for a null message.
            if (castmsg != null)
            {
                // Only the id list of successful sends is passed on; no other field of the message
                // is read here.
                LanternData.ChangeSendList(castmsg.m_SendSucIdList);
            }
        }


        private void OnGetVitFromFrinedResult(GameMsgBase msg)
        {
            GameMsg_S2C_GetVitFromFrined castmsg = (GameMsg_S2C_GetVitFromFrined)msg;
            if (castmsg != null)
            {
                // The succeeded ids and the failed-id dictionary go to LanternData in one call, so
                // both are applied together.
                LanternData.ChangeAcceptList(castmsg.m_AcceptSucIdList, castmsg.m_AcceptFailIdDic);
            }
        }


        private void OnQuickFinishParcloseSuc(GameMsgBase msg)
        {
            GameMsg_S2C_QuickFinishParcloseSuc castmsg = (GameMsg_S2C_QuickFinishParcloseSuc)msg;
            LanternData.OnQuickFinishParcloseSuc(castmsg);
        }


        private void OnGetVipBuyCrystalInfoResult(GameMsgBase msg)
        {
            GameMsg_S2C_GetVipBuyCrystalInfoResult castmsg = (GameMsg_S2C_GetVipBuyCrystalInfoResult)msg;
            LanternData.SerializeVipBuyCrystalInfo(castmsg);
        }

    }
}

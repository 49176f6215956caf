/*
 * Binds four lucky-draw server messages to handlers. The wheel and exchange syncs are handed to
 * LuckDrawData for storage, while draw success and failure replies only refresh the cached
 * free-chance count. The wheel sync is also broadcast as LUCKDRAW_REFRESH_TIP before it is stored.
 */
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.LuckDraw;

namespace LoveDance.Client.Logic.LuckDraw
{
    public class LuckDrawLogic : BaseLogic
    {
        public LuckDrawLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            // S2C_SyncLuckDrawRes
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncLuckDrawRes, OnGetLuckDrawData);

            // S2C_SyncLuckExchangeRes
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncLuckExchangeRes, OnGetLuckExchangeData);

            // S2C_DoLuckDrawSuc
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoLuckDrawSuc, OnGetLuckDrawRewardSuc);

            // S2C_DoLuckDrawFail
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoLuckDrawFail, OnGetLuckDrawRewardFail);
        }

        public static LuckDrawLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new LuckDrawLogic(netObserver);
        }

        // 服务器返回的转盘数据
        private void OnGetLuckDrawData(GameMsgBase msg)
        {
            // The broadcast runs before SerializeLuckDraw, so listeners get the new message while
            // LuckDrawData still holds the previous sync's values.
            GameMsg_S2C_SyncLuckDrawRes castMsg = (GameMsg_S2C_SyncLuckDrawRes)msg;
            //刷新转盘界面红点提示
            Messenger<GameMsg_S2C_SyncLuckDrawRes>.Broadcast("LUCKDRAW_REFRESH_TIP", castMsg, MessengerMode.REQUIRE_LISTENER);
            //反序列化数据
            LuckDrawData.SerializeLuckDraw(castMsg);
        }

        // 服务器返回的兑换数据
        private void OnGetLuckExchangeData(GameMsgBase msg)
        {
            GameMsg_S2C_SyncLuckExchangeRes castMsg = (GameMsg_S2C_SyncLuckExchangeRes)msg;
            //反序列化数据
            LuckDrawData.SerializeLuckExchange(castMsg);
        }

        //抽取转盘随机物品成功
        private void OnGetLuckDrawRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_DoLuckDrawSuc castMsg = (GameMsg_S2C_DoLuckDrawSuc)msg;
            // Success and failure both take the server's free-chance count, so the client count
            // follows the server either way; no other draw field changes on these replies.
            LuckDrawData.m_FreeChance = castMsg.m_FreeChance;
        }

        //抽取转盘物品失败
        private void OnGetLuckDrawRewardFail(GameMsgBase msg)
        {
            GameMsg_S2C_DoLuckDrawFail castMsg = (GameMsg_S2C_DoLuckDrawFail)msg;
            LuckDrawData.m_FreeChance = castMsg.m_FreeChance;
        }
    }
}

/*
 * Sends the server's red-envelope messages into the shared RedEnvelopeData instance.
 * RegistNetMessage binds five message types to handlers. Each handler casts the message to the
 * type it expects and does nothing when the cast gives null. List and open results pass through
 * RedEnvelopeData's sort, which recounts the openable count from the list, while the notice and
 * count messages set that count directly until the next sort.
 */
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network;
using LoveDance.Client.Network.RedEnvelope;
using UnityEngine;

namespace LoveDance.Client.Logic.RedEnvelope
{
    public class RedEnvelopeLogic : BaseLogic
    {
        public RedEnvelopeLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static RedEnvelopeLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new RedEnvelopeLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            // Runs the base registration before this class adds its own handlers.
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_GetRedEnvelopeListResult, OnGetRedEnvelopeListResult);

            NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_UpdateAnonymity, OnUpdateAnonymity);

            NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_NewRedEnvelopeNotice, OnNewRedEnvelopeNotice);

            // The handler for this type casts to GameMsg_S2C_UpdateCanGetRedEnevlopeNum, so a
            // message of any other class arriving here is dropped.
            NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_UpdateRedEnvelopeNum, OnUpdateRedEnvelopeNum);

            NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_OpenRedEnvelopeResult, OpenRedEnvelopeResult);
        }

        /// <summary>
        /// 请求红包列表结果
        /// </summary>
        /// <param name="msg"></param>
        private void OnGetRedEnvelopeListResult(GameMsgBase msg)
        {
            GameMsg_S2C_GetRedEnvelopeListResult t_msg = msg as GameMsg_S2C_GetRedEnvelopeListResult;
            if (t_msg != null)
            {
                RedEnvelopeData.RedEnvelopeDataInstance.SerializeRedEnvelopeList(t_msg);
            }
        }

        /// <summary>
        /// 更新玩家是否匿名（扫码领红包）
        /// </summary>
        /// <param name="msg"></param>
        private void OnUpdateAnonymity(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateAnonymity t_msg = msg as GameMsg_S2C_UpdateAnonymity;
            if (t_msg != null)
            {
                // Holds only until the next full list message, which sets the flag again from its
                // own field.
                RedEnvelopeData.RedEnvelopeDataInstance.Aonoymity = t_msg.m_IsAnonymity;
            }
        }

        /// <summary>
        /// 通知有新红包到达
        /// </summary>
        /// <param name="msg"></param>
        private void OnNewRedEnvelopeNotice(GameMsgBase msg)
        {
            GameMsg_S2C_NewRedEnvelopeNotice t_msg = msg as GameMsg_S2C_NewRedEnvelopeNotice;
            if (t_msg != null)
            {
                // Raises the count by one without adding an envelope to the list; the next list or
                // open result recounts it from the list.
                RedEnvelopeData.RedEnvelopeDataInstance.CanOpenNum += 1;
                // Sends the sender's name to subscribers of "OnNewRedEnvelopeNotice" in
                // DONT_REQUIRE_LISTENER mode.
                Messenger<string>.Broadcast("OnNewRedEnvelopeNotice", t_msg.m_strSenderName, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }

        /// <summary>
        /// 更新玩家可领取的红包数目
        /// </summary>
        /// <param name="msg"></param>
        private void OnUpdateRedEnvelopeNum(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateCanGetRedEnevlopeNum t_msg = msg as GameMsg_S2C_UpdateCanGetRedEnevlopeNum;
            if (t_msg != null)
            {
                // Replaces the count outright with the server's number.
                RedEnvelopeData.RedEnvelopeDataInstance.CanOpenNum = t_msg.m_RedEnvelopeNum;
            }
        }

        //打开红包结果
        private void OpenRedEnvelopeResult(GameMsgBase msg)
        {
            GameMsg_S2C_OpenRedEnvelopeResult t_msg = msg as GameMsg_S2C_OpenRedEnvelopeResult;
            if (t_msg != null)
            {
                RedEnvelopeData.RedEnvelopeDataInstance.UpdateRedEnvelope(t_msg);
            }
        }
    }
}

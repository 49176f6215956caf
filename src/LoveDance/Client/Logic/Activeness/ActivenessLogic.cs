/*
 * Registers two server replies on the shared NetMsgObserver and hands each one, cast with as, to
 * the matching static ActivenessData method.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;

namespace LoveDance.Client.Logic.Activeness
{
    /// <summary>
    /// Keeps ActivenessData in step with the server's activeness replies.
    /// </summary>
    public class ActivenessLogic : BaseLogic
    {
        public ActivenessLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static ActivenessLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ActivenessLogic(netObserver);
        }

        /// <summary>
        /// The base registrations run before the two activeness handlers are added.
        /// </summary>
        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessDataRes, OnGetActivenessDataRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessRewardRes, OnGetActivenessRewardRes);
        }

        private void OnGetActivenessDataRes(GameMsgBase msg)
        {
            // The as cast yields null instead of throwing when the message is of another type, and
            // that null is passed on.
            ActivenessData.GetActivenessDataRes(msg as GameMsg_S2C_GetActivenessDataRes);
        }

        private void OnGetActivenessRewardRes(GameMsgBase msg)
        {
            ActivenessData.GetActivenessRewardRes(msg as GameMsg_S2C_GetActivenessRewardRes);
        }
    }
}

/*
 * Handles three server messages for the dance group challenge and writes what they carry into the
 * static DanceGroupChallengeData: the stage-end score info, the reward storey list, and the
 * removal of a storey once its reward is claimed. The handlers are bound in RegistNetMessage, so
 * that method must run on the observer before these messages arrive. CreateLogic only constructs
 * the object and binds nothing.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroupChallenge;

namespace LoveDance.Client.Logic.DanceGroupChallenge
{
    /// <summary>
    /// Keeps DanceGroupChallengeData from the server. It is made with the main observer, so it has
    /// the stage result and the reward list before the windows' own handlers read them.
    /// </summary>
    public class DanceGroupChallengeLogic : BaseLogic
    {
        public DanceGroupChallengeLogic(NetMsgObserver netObserver) : base(netObserver) { }

        /// <summary>
        /// Each message type is tied to exactly one handler. Each handler casts its message without
        /// checking, so it relies on the observer passing it only the type it was registered for.
        /// </summary>
        public override void RegistNetMessage()
        {
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChallengeStageEnd, OnChallengeStageEnd);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChallengeRewardListRes, OnChallengeRewardList);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChallengeRewardRes, OnGetChallengeReward);
        }

        public static DanceGroupChallengeLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DanceGroupChallengeLogic(netObserver);
        }

        private void OnChallengeStageEnd(GameMsgBase msg)
        {
            DanceGroupChallengeData.m_ScoreInfo = ((GameMsg_S2C_GetChallengeStageEnd)msg).m_ScoreInfo;
        }

        private void OnChallengeRewardList(GameMsgBase msg)
        {
            DanceGroupChallengeData.SerializeRewardStorey(((GameMsg_S2C_RequestChallengeRewardListRes)msg).m_ListRewardStorey);
        }

        private void OnGetChallengeReward(GameMsgBase msg)
        {
            GameMsg_S2C_GetChallengeRewardRes response = (GameMsg_S2C_GetChallengeRewardRes)msg;
            // A zero error type removes the claimed storey from the stored list. Any other value
            // leaves the list exactly as it was.
            if (response.m_nErrorType == 0)
            {
                DanceGroupChallengeData.RemoveRewardStorey(response.m_nStoreyIndex);
            }
        }
    }
}

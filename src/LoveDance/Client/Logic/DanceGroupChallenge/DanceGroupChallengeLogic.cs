using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.DanceGroupChallenge
{
    /// <summary>
    /// Keeps DanceGroupChallengeData from the server. It is made with the main observer, so it has
    /// the stage result before the match's own handlers read it.
    /// </summary>
    public class DanceGroupChallengeLogic : BaseLogic
    {
        public DanceGroupChallengeLogic(NetMsgObserver netObserver) : base(netObserver) { }

        public override void RegistNetMessage()
        {
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChallengeStageEnd, OnChallengeStageEnd);
        }

        public static DanceGroupChallengeLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DanceGroupChallengeLogic(netObserver);
        }

        private void OnChallengeStageEnd(GameMsgBase msg)
        {
            DanceGroupChallengeData.m_ScoreInfo = ((GameMsg_S2C_GetChallengeStageEnd)msg).m_ScoreInfo;
        }
    }
}

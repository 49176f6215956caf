using LoveDance.Client.Network.DanceGroupChallenge;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// A challenge stage ended; its result follows a bool that says whether there is one.
    /// </summary>
    public class GameMsg_S2C_GetChallengeStageEnd : GameMsgBase
    {
        public ChallengeScoreInfo m_ScoreInfo = null;

        public GameMsg_S2C_GetChallengeStageEnd()
            : base((int)GameMsgType.MSG_S2C_GetChallengeStageEnd)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn.GetBool())
            {
                m_ScoreInfo = new ChallengeScoreInfo();
                m_ScoreInfo.doDecode(DataIn);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetChallengeStageEnd();
        }
    }
}

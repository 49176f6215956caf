namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// m_nErrorType 0: the rewards of stage m_nStoreyIndex were taken; each value has its tip
    /// "Challenge_GetRewardRes_<n>".
    /// </summary>
    public class GameMsg_S2C_GetChallengeRewardRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public int m_nStoreyIndex = 0;

        public GameMsg_S2C_GetChallengeRewardRes()
            : base((int)GameMsgType.MSG_S2C_GetChallengeRewardRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nStoreyIndex = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetChallengeRewardRes();
        }
    }
}

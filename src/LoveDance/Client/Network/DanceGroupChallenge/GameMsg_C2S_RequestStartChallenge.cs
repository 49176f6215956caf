namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// Asks to dance the challenge stage m_nStoreyIndex; GameMsg_S2C_RequestStartChallengeRes answers.
    /// </summary>
    public class GameMsg_C2S_RequestStartChallenge : GameMsgBase
    {
        public int m_nStoreyIndex = 0;

        public GameMsg_C2S_RequestStartChallenge()
            : base((int)GameMsgType.MSG_C2S_RequestStartChallenge)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nStoreyIndex);

            return true;
        }
    }
}

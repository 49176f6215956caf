namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// Asks for the details of the challenge stage m_nRequestIndex.
    /// </summary>
    public class GameMsg_C2S_RequestChallengeStoreyInfo : GameMsgBase
    {
        public int m_nRequestIndex = 0;

        public GameMsg_C2S_RequestChallengeStoreyInfo()
            : base((int)GameMsgType.MSG_C2S_RequestChallengeStoreyInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nRequestIndex);

            return true;
        }
    }
}

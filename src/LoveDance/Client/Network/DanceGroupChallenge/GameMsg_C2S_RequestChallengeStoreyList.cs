/*
 * Asks for one page of challenge stages. doEncode writes the page, then the count, each as a
 * four-byte int.
 */
namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// A page of m_nRequestCount challenge stages.
    /// </summary>
    public class GameMsg_C2S_RequestChallengeStoreyList : GameMsgBase
    {
        public int m_nRequestPage = 0;
        public int m_nRequestCount = 0;

        public GameMsg_C2S_RequestChallengeStoreyList()
            : base((int)GameMsgType.MSG_C2S_RequestChallengeStoreyList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Both values are ints, so swapping these two writes would send the count as the page.
            DataOut.PutInt(m_nRequestPage);
            DataOut.PutInt(m_nRequestCount);

            return true;
        }
    }
}

/*
 * Builds the request that takes the rewards of one cleared challenge stage, sending just that
 * stage's index.
 */
namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// Takes the rewards of the cleared stage m_nStoreyIndex.
    /// </summary>
    public class GameMsg_C2S_GetChallengeReward : GameMsgBase
    {
        public int m_nStoreyIndex = 0;

        public GameMsg_C2S_GetChallengeReward()
            : base((int)GameMsgType.MSG_C2S_GetChallengeReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The stage index is the only field written, so the message body carries nothing else.
            DataOut.PutInt(m_nStoreyIndex);

            return true;
        }
    }
}

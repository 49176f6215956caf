/*
 * Decodes the count of red envelopes the player can still open as a signed 32-bit int read in one
 * step. Its message type is MSG_S2C_UpdateRedEnvelopeNum, which is not named like the class.
 */
namespace LoveDance.Client.Network.RedEnvelope
{
    /// <summary>
    /// How many red envelopes the player can still open.
    /// </summary>
    public class GameMsg_S2C_UpdateCanGetRedEnevlopeNum : GameMsgBase
    {
        public int m_RedEnvelopeNum = 0;

        public GameMsg_S2C_UpdateCanGetRedEnevlopeNum()
            : base((int)GameMsgType.MSG_S2C_UpdateRedEnvelopeNum)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RedEnvelopeNum = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCanGetRedEnevlopeNum();
        }
    }
}

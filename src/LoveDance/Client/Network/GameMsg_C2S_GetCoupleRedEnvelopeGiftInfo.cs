namespace LoveDance.Client.Network
{
    /// <summary>
    /// Asks for the red envelopes given to the couple of m_PairID at their wedding.
    /// </summary>
    public class GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo : GameMsgBase
    {
        public uint m_PairID = 0;

        public GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo()
            : base((int)GameMsgType.MSG_C2S_GetCoupleRedEnvelopeGiftInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_PairID);

            return true;
        }
    }
}

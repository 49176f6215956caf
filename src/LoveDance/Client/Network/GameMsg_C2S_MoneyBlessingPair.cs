namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_nRedEnvelopeValue is the number of red envelopes, not the coin total.
    /// </summary>
    public class GameMsg_C2S_MoneyBlessingPair : GameMsgBase
    {
        public uint m_nCoupleID = 0;
        public uint m_nRedEnvelopeValue = 0;

        public GameMsg_C2S_MoneyBlessingPair()
            : base((int)GameMsgType.MSG_C2S_MoneyBlessingPair)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCoupleID);
            DataOut.PutUInt(m_nRedEnvelopeValue);

            return true;
        }
    }
}

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// A line of a buy or gift request (MallUtil.TransGoodToPeddle): the goods, the price option
    /// taken and the money it is paid with.
    /// </summary>
    public class PeddleGood
    {
        public uint m_nType = 0;
        /// <summary>
        /// Which of the goods' prices (counts or days) is taken.
        /// </summary>
        public byte m_nIndexInMap = 0;
        public byte m_nPayType = 0;

        public void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nType);
            DataOut.PutByte(m_nIndexInMap);
            DataOut.PutByte(m_nPayType);
        }
    }
}

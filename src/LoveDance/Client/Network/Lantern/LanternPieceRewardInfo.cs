namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A reward of lantern pieces: which piece and how many.
    /// </summary>
    public class LanternPieceRewardInfo
    {
        public byte m_PieceIndex = 0;
        public uint m_PieceCount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_PieceIndex = DataIn.GetByte();
            m_PieceCount = DataIn.GetUInt();
        }
    }
}

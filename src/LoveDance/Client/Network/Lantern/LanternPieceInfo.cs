namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A lantern piece the player collects: its name, icon and how many the player has.
    /// </summary>
    public class LanternPieceInfo
    {
        public byte m_PieceIndex = 0;
        public string m_PieceName = string.Empty;
        public string m_PieceIconName = string.Empty;
        public uint m_PieceCount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_PieceIndex = DataIn.GetByte();
            m_PieceName = DataIn.GetPerfixString();
            m_PieceIconName = DataIn.GetPerfixString();
            m_PieceCount = DataIn.GetUInt();
        }
    }
}

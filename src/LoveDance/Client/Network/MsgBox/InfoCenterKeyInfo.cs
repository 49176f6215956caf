namespace LoveDance.Client.Network.MsgBox
{
    /// <summary>
    /// An entry of the info center: m_nType 0 news, 1 social; its id and when it was last changed.
    /// </summary>
    public class InfoCenterKeyInfo
    {
        public byte m_nType = 0;
        public uint m_nID = 0;
        public uint m_nUpdateTime = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nID = DataIn.GetUInt();
            m_nUpdateTime = DataIn.GetUInt();
        }
    }
}

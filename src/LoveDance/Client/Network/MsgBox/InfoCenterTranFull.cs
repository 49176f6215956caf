namespace LoveDance.Client.Network.MsgBox
{
    /// <summary>
    /// A whole entry of the info center: m_type 0 news, 1 social; icon, title, text, link, group and
    /// when it was last changed.
    /// </summary>
    public class InfoCenterTranFull
    {
        public uint m_id = 0;
        public byte m_type = 0;
        public byte m_group = 0;
        public string m_icon = string.Empty;
        public string m_strTitle = string.Empty;
        public string m_strContext = string.Empty;
        public string m_strHref = string.Empty;
        public uint m_updateTime = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_id = DataIn.GetUInt();
            m_type = DataIn.GetByte();
            m_group = DataIn.GetByte();
            m_icon = DataIn.GetPerfixString();
            m_strTitle = DataIn.GetPerfixString();
            m_strContext = DataIn.GetPerfixString();
            m_strHref = DataIn.GetPerfixString();
            m_updateTime = DataIn.GetUInt();
        }
    }
}

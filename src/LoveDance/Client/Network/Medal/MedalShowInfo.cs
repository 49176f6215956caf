namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// A medal worn in a place (m_nType), with its icon.
    /// </summary>
    public class MedalShowInfo
    {
        public int m_nType = 0;
        public int m_nMedalId = 0;
        public string m_strIcon = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetInt();
            m_nMedalId = DataIn.GetInt();
            m_strIcon = DataIn.GetPerfixString();
        }
    }
}

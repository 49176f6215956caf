namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// A medal the player can exchange, and how many times it still may.
    /// </summary>
    public class MedalExchangeInfo
    {
        public int m_nMedalId = 0;
        public int m_nLeftCount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nMedalId = DataIn.GetInt();
            m_nLeftCount = DataIn.GetInt();
        }
    }
}

namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// How far the player is with the condition of a medal.
    /// </summary>
    public class MedalConditionInfo
    {
        public int m_nMedalId = 0;
        public int m_nProgress = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nMedalId = DataIn.GetInt();
            m_nProgress = DataIn.GetInt();
        }
    }
}

using LoveDance.Client.Network;

namespace LoveDance.Client.Network.RedEnvelope
{
    /// <summary>
    /// A player who opened a red envelope and how much they got.
    /// </summary>
    public class RedEnvelope_PlayerDetailInfo
    {
        public string m_strRoleName = string.Empty;
        public int m_MoneyAmount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_strRoleName = DataIn.GetPerfixString();
            m_MoneyAmount = DataIn.GetInt();
        }
    }
}

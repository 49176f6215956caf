namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// The player's VIP: level, whether it is in force, growth exp, when it ends (seconds from 1970),
    /// and whether a growth reward waits.
    /// </summary>
    public class CVIPInfo
    {
        public bool m_bValid = false;
        public ushort m_nLevel = 0;
        public int m_nExp = 0;
        public long m_nExpiredTime = 0;
        public bool m_bCanGetGrowth = false;

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_bValid = DataIn.GetBool();
            m_nLevel = DataIn.GetUShort();
            m_nExp = DataIn.GetInt();
            m_nExpiredTime = DataIn.GetLong();
            m_bCanGetGrowth = DataIn.GetBool();
        }
    }
}

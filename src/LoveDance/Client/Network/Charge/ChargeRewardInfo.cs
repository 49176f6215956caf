namespace LoveDance.Client.Network.Charge
{
    /// <summary>
    /// One step of the cumulative recharge activity: the recharge total that earns it and whether
    /// its reward was taken.
    /// </summary>
    public class ChargeRewardInfo
    {
        public int m_nTarget = 0;
        public bool m_bAlreadyGet = false;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nTarget = DataIn.GetInt();
            m_bAlreadyGet = DataIn.GetBool();
        }
    }
}

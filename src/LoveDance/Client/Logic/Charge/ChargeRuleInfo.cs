using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Charge
{
    /// <summary>
    /// One band of the recharge reward rules: a recharge between the lower and upper bound earns
    /// diamonds and gold at the given ratio, up to the quota.
    /// </summary>
    public class ChargeRuleInfo
    {
        public int m_nChargeRangeLower = 0;
        public int m_nChargeRangeUpper = 0;
        public int m_nChargeMcoinRatio = 0;
        public int m_nChargeMcoinQuota = 0;
        public int m_nChargeMoneyRatio = 0;
        public int m_nChargeMoneyQuota = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nChargeRangeLower = DataIn.GetInt();
            m_nChargeRangeUpper = DataIn.GetInt();
            m_nChargeMcoinRatio = DataIn.GetInt();
            m_nChargeMcoinQuota = DataIn.GetInt();
            m_nChargeMoneyRatio = DataIn.GetInt();
            m_nChargeMoneyQuota = DataIn.GetInt();
        }
    }
}

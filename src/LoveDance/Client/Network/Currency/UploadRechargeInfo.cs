namespace LoveDance.Client.Network.Currency
{
    /// <summary>
    /// A recharge log line as the platform's payment callback gives it, sent on to the server with
    /// the phone's system.
    /// </summary>
    public class UploadRechargeInfo
    {
        public byte m_nPhoneOS = 0;
        public string m_strChargeInfo = string.Empty;

        /// <summary>
        /// The platform's text is kept whole; null is kept as empty.
        /// </summary>
        public void Parse(string info)
        {
            m_strChargeInfo = info ?? string.Empty;
        }

        public void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPhoneOS);
            DataOut.PutPerfixString(m_strChargeInfo);
        }
    }
}

namespace LoveDance.Client.Network
{
    /// <summary>
    /// A guest who gave the couple red envelopes at their wedding, and how many.
    /// </summary>
    public class CoupleRedEnvelopeGiftInfo
    {
        public uint m_nRoleID = 0;
        public string m_strRoleName = string.Empty;
        public uint m_nRedEnvelopeCount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nRedEnvelopeCount = DataIn.GetUInt();
        }
    }
}

namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// One line of a dance group's record: when it happened and its text.
    /// </summary>
    public class DanceGroupRecordInfo
    {
        public uint m_nRecordTime = 0;
        public string m_strRecord = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRecordTime = DataIn.GetUInt();
            m_strRecord = DataIn.GetPerfixString();
        }
    }
}

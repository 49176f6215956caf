namespace LoveDance.Client.Network.RedEnvelope
{
    /// <summary>
    /// A red envelope in the player's list: whether the player opened it (and when), or whether it
    /// ran out before.
    /// </summary>
    public class RedEnvelopeInfo
    {
        public uint m_RedEnvelopeId = 0;
        public string m_strSenderName = string.Empty;
        public bool m_HasReceived = false;
        public bool m_HasFinish = false;
        public uint m_ReceivedTime = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_RedEnvelopeId = DataIn.GetUInt();
            m_strSenderName = DataIn.GetPerfixString();
            m_HasReceived = DataIn.GetBool();
            m_HasFinish = DataIn.GetBool();
            m_ReceivedTime = DataIn.GetUInt();
        }
    }
}

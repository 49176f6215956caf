namespace LoveDance.Client.Network.RedEnvelope
{
    /// <summary>
    /// The answer to opening a red envelope: what it gave (a Money_Type and amount).
    /// </summary>
    public class GameMsg_S2C_OpenRedEnvelopeResult : GameMsgBase
    {
        /// <summary>
        /// 0 opened; 1 to 4 the reasons it could not be (RedEnvelope_Item shows them).
        /// </summary>
        public uint m_ResultType = 0;
        public uint m_RedEnvelopeId = 0;
        public byte m_MoneyType = 0;
        public int m_MoneyAmount = 0;
        public uint m_ReceivedTime = 0;

        public GameMsg_S2C_OpenRedEnvelopeResult()
            : base((int)GameMsgType.MSG_S2C_OpenRedEnvelopeResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ResultType = DataIn.GetUInt();
            m_RedEnvelopeId = DataIn.GetUInt();
            m_MoneyType = DataIn.GetByte();
            m_MoneyAmount = DataIn.GetInt();
            m_ReceivedTime = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_OpenRedEnvelopeResult();
        }
    }
}

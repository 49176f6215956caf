namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// On success (m_nErrorCode 0) m_nUseCount is how often the role has now exchanged for entry
    /// m_nId.
    /// </summary>
    public class GameMsg_S2C_DanceGroupShopExchangeResult : GameMsgBase
    {
        public ushort m_nErrorCode = 0;
        public uint m_nId = 0;
        public ushort m_nUseCount = 0;

        public GameMsg_S2C_DanceGroupShopExchangeResult()
            : base((int)GameMsgType.MSG_S2C_DanceGroupShopExchangeResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            m_nId = DataIn.GetUInt();
            m_nUseCount = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupShopExchangeResult();
        }
    }
}

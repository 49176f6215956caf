namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// The group buying's and the limited edition sale's state (GroupBuyingState), title and seconds
    /// left (to the start, or to the end while on sale).
    /// </summary>
    public class GameMsg_S2C_MallSpecialInfo : GameMsgBase
    {
        public byte m_GroupBuyingState = 0;
        public string m_GroupBuyingTitle = string.Empty;
        public uint m_GroupBuyingCD = 0;
        public byte m_LimitedEditionState = 0;
        public string m_LimitedEditionTitle = string.Empty;
        public uint m_LimitedEditionCD = 0;

        public GameMsg_S2C_MallSpecialInfo()
            : base((int)GameMsgType.MSG_S2C_MallSpecialInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_GroupBuyingState = DataIn.GetByte();
            m_GroupBuyingTitle = DataIn.GetPerfixString();
            m_GroupBuyingCD = DataIn.GetUInt();
            m_LimitedEditionState = DataIn.GetByte();
            m_LimitedEditionTitle = DataIn.GetPerfixString();
            m_LimitedEditionCD = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallSpecialInfo();
        }
    }
}

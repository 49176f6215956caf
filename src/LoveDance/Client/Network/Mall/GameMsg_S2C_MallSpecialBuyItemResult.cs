namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// m_Result 0 is bought; m_Tips is the key of the tips text shown either way; m_Type is the sale
    /// (MallSpecialSearchType) bought from.
    /// </summary>
    public class GameMsg_S2C_MallSpecialBuyItemResult : GameMsgBase
    {
        public byte m_Type = 0;
        public byte m_Result = 0;
        public string m_Tips = string.Empty;

        public GameMsg_S2C_MallSpecialBuyItemResult()
            : base((int)GameMsgType.MSG_S2C_MallSpecialBuyItemResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Type = DataIn.GetByte();
            m_Result = DataIn.GetByte();
            m_Tips = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallSpecialBuyItemResult();
        }
    }
}

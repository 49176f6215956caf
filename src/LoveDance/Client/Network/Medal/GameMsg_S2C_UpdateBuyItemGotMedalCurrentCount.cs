namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// How many of the items of step m_nIndex of the buy-items-for-a-medal activity the player bought.
    /// </summary>
    public class GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount : GameMsgBase
    {
        public int m_nIndex = 0;
        public int m_nCurrentCount = 0;

        public GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount()
            : base((int)GameMsgType.MSG_S2C_UpdateBuyItemGotMedalCurrentCount)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetInt();
            m_nCurrentCount = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount();
        }
    }
}

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// How many crystal purchases the player's VIP level allows today, and how many it made.
    /// </summary>
    public class GameMsg_S2C_GetVipBuyCrystalInfoResult : GameMsgBase
    {
        public int m_CrystalTradeVipMaxCount = 0;
        public int m_CrystalTradeVipCurCount = 0;

        public GameMsg_S2C_GetVipBuyCrystalInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CrystalTradeVipMaxCount = DataIn.GetInt();
            m_CrystalTradeVipCurCount = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetVipBuyCrystalInfoResult();
        }
    }
}

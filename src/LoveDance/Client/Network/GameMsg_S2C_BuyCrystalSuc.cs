namespace LoveDance.Client.Network
{
    /// <summary>
    /// Crystals were bought: how many the player has, and how many VIP purchases it made today.
    /// </summary>
    public class GameMsg_S2C_BuyCrystalSuc : GameMsgBase
    {
        public int m_CurCrystal = 0;
        public int m_CrystalTradeVipCurCount = 0;

        public GameMsg_S2C_BuyCrystalSuc()
            : base((int)GameMsgType.MSG_S2C_BuyCrystalSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurCrystal = DataIn.GetInt();
            m_CrystalTradeVipCurCount = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BuyCrystalSuc();
        }
    }
}

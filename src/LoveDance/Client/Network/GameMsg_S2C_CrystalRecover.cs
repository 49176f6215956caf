namespace LoveDance.Client.Network
{
    /// <summary>
    /// The lantern crystals after a recovery, and the seconds to the next one.
    /// </summary>
    public class GameMsg_S2C_CrystalRecover : GameMsgBase
    {
        public int m_CurCrystal = 0;
        public int m_Countdown = 0;

        public GameMsg_S2C_CrystalRecover()
            : base((int)GameMsgType.MSG_S2C_CrystalRecover)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurCrystal = DataIn.GetInt();
            m_Countdown = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CrystalRecover();
        }
    }
}

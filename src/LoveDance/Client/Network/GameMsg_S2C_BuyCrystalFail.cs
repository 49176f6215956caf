namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_strError is the key of the tips text to show.
    /// </summary>
    public class GameMsg_S2C_BuyCrystalFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_BuyCrystalFail()
            : base((int)GameMsgType.MSG_S2C_BuyCrystalFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BuyCrystalFail();
        }
    }
}

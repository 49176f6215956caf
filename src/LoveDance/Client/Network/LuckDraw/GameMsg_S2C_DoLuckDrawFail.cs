namespace LoveDance.Client.Network.LuckDraw
{
    /// <summary>
    /// Why a draw failed (1: no card left; the tips text is "LuckDraw_Error_" and the number) and
    /// the free draws left.
    /// </summary>
    public class GameMsg_S2C_DoLuckDrawFail : GameMsgBase
    {
        public byte m_FreeChance = 0;
        public byte m_ErrorType = 0;

        public GameMsg_S2C_DoLuckDrawFail()
            : base((int)GameMsgType.MSG_S2C_DoLuckDrawFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FreeChance = DataIn.GetByte();
            m_ErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DoLuckDrawFail();
        }
    }
}

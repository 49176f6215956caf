namespace LoveDance.Client.Network.Wedding
{
    /// <summary>
    /// m_Error is the tips key to show; m_ErrorType 6 is the intimacy of the couple being too low.
    /// </summary>
    public class GameMsg_S2C_AutoStartWeddingFail : GameMsgBase
    {
        public byte m_ErrorType = 0;
        public string m_Error = string.Empty;

        public GameMsg_S2C_AutoStartWeddingFail()
            : base((int)GameMsgType.MSG_S2C_AutoStartWeddingFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_Error = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AutoStartWeddingFail();
        }
    }
}

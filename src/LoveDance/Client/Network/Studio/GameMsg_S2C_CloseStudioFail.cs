namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// m_ErrorType is a CloseStudioError; the tip key is built from its name.
    /// </summary>
    public class GameMsg_S2C_CloseStudioFail : GameMsgBase
    {
        public byte m_ErrorType = 0;

        public GameMsg_S2C_CloseStudioFail()
            : base((int)GameMsgType.MSG_S2C_CloseStudioFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CloseStudioFail();
        }
    }
}

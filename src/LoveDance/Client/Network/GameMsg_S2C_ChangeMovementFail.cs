namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_ErrorType is a ChangeStudioActionError; the tip key is built from its name.
    /// </summary>
    public class GameMsg_S2C_ChangeMovementFail : GameMsgBase
    {
        public byte m_ErrorType = 0;

        public GameMsg_S2C_ChangeMovementFail()
            : base((int)GameMsgType.MSG_S2C_ChangeMovementFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeMovementFail();
        }
    }
}

namespace LoveDance.Client.Network.Divorce
{
    /// <summary>
    /// Each m_ErrorType has its tip "Divorce_RequestDivorceError_<n>"; 4 means the divorce item is
    /// missing.
    /// </summary>
    public class GameMsg_S2C_RequestDivorceFail : GameMsgBase
    {
        public byte m_ErrorType = 0;

        public GameMsg_S2C_RequestDivorceFail()
            : base((int)GameMsgType.MSG_S2C_RequestDivorceFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestDivorceFail();
        }
    }
}

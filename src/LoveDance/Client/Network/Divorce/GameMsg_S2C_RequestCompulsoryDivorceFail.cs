namespace LoveDance.Client.Network.Divorce
{
    /// <summary>
    /// Each m_ErrorType has its tip "Divorce_CompulsoryDivorceError_<n>"; 5 means the item for it
    /// is missing.
    /// </summary>
    public class GameMsg_S2C_RequestCompulsoryDivorceFail : GameMsgBase
    {
        public byte m_ErrorType = 0;

        public GameMsg_S2C_RequestCompulsoryDivorceFail()
            : base((int)GameMsgType.MSG_S2C_RequestCompulsoryDivorceFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCompulsoryDivorceFail();
        }
    }
}

namespace LoveDance.Client.Network.Mail
{
    /// <summary>
    /// The answer to a mail sent: an empty m_strError when it was delivered, else the tips key of the failure.
    /// </summary>
    public class GameMsg_S2C_SendMailResult : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_SendMailResult()
            : base((int)GameMsgType.MSG_S2C_SendMailResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendMailResult();
        }
    }
}

/*
 * Decodes the server's answer to a delete: the body is a single 8-byte long, the mail id.
 * CreateMsg makes the empty instance that doDecode fills.
 */
namespace LoveDance.Client.Network.Mail
{
    /// <summary>
    /// The mail the server deleted.
    /// </summary>
    public class GameMsg_S2C_DeleteMailResult : GameMsgBase
    {
        public long m_nMailID = 0;

        public GameMsg_S2C_DeleteMailResult()
            : base((int)GameMsgType.MSG_S2C_DeleteMailResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMailID = DataIn.GetLong();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DeleteMailResult();
        }
    }
}

/*
 * Decodes the unread mail count, a single ushort, so the count ranges from 0 to 65535. CreateMsg
 * supplies the empty instance that doDecode fills.
 */
namespace LoveDance.Client.Network.Mail
{
    /// <summary>
    /// How many mails are unread.
    /// </summary>
    public class GameMsg_S2C_UnReadMail : GameMsgBase
    {
        public ushort m_nMailCount = 0;

        public GameMsg_S2C_UnReadMail()
            : base((int)GameMsgType.MSG_S2C_UnReadMail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMailCount = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnReadMail();
        }
    }
}

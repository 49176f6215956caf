/*
 * Decodes the mailbox. A bool says whether a whole first mail follows, which MailInfo.doDecode
 * reads. Then comes a ushort count of MailBaseInfo summaries, each stored in aMailMap under its
 * m_nMailID.
 */
using LoveDance.Client.Logic.Mail;

namespace LoveDance.Client.Network.Mail
{
    /// <summary>
    /// The mailbox: its mails by id and, whole, the first one (none when the flag is false).
    /// </summary>
    public class GameMsg_S2C_GetMailBox : GameMsgBase
    {
        public MailInfo aFirstMail = null;
        public XQHashtable aMailMap = new XQHashtable();

        public GameMsg_S2C_GetMailBox()
            : base((int)GameMsgType.MSG_S2C_GetMailBox)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn.GetBool())
            {
                aFirstMail = new MailInfo();
                aFirstMail.doDecode(DataIn);
            }
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                MailBaseInfo info = new MailBaseInfo();
                info.doDecode(DataIn);
                // Keyed by mail id, so a repeated id keeps only the last summary read; with a
                // count of zero nothing is added.
                aMailMap[info.m_nMailID] = info;
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMailBox();
        }
    }
}

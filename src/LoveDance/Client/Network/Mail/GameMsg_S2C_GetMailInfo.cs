/*
 * Decodes one whole mail by handing the entire body to MailInfo.doDecode on the preset aMailInfo,
 * which is never null, so no presence flag is read here.
 */
using LoveDance.Client.Logic.Mail;

namespace LoveDance.Client.Network.Mail
{
    /// <summary>
    /// One mail, whole.
    /// </summary>
    public class GameMsg_S2C_GetMailInfo : GameMsgBase
    {
        public MailInfo aMailInfo = new MailInfo();

        public GameMsg_S2C_GetMailInfo()
            : base((int)GameMsgType.MSG_S2C_GetMailInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            aMailInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMailInfo();
        }
    }
}

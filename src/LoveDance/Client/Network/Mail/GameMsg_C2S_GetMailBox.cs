/*
 * Sends the mailbox request; doEncode writes nothing, so the body is empty and the message type
 * alone carries the request.
 */
namespace LoveDance.Client.Network.Mail
{
    /// <summary>
    /// Asks for the mailbox (GameMsg_S2C_GetMailBox).
    /// </summary>
    public class GameMsg_C2S_GetMailBox : GameMsgBase
    {
        public GameMsg_C2S_GetMailBox()
            : base((int)GameMsgType.MSG_C2S_GetMailBox)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Client request for the invitee list, sent with an empty body that doEncode never fails to
 * produce.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetInviteeList : GameMsgBase
    {
        public GameMsg_C2S_GetInviteeList()
            : base((int)GameMsgType.MSG_C2S_GetInviteeList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

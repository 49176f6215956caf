/*
 * Client request for the online state of black list entries. No fields are written, so there is
 * nothing to set before sending.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetBlackListOnlineInfo : GameMsgBase
    {
        public GameMsg_C2S_GetBlackListOnlineInfo()
            : base((int)GameMsgType.MSG_C2S_GetBlackListOnlineInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Requests the main stage list. doEncode writes no fields, so the message type alone makes the
 * request.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_RequestMainStageList : GameMsgBase
    {
        public GameMsg_C2S_RequestMainStageList()
            : base((int)GameMsgType.MSG_C2S_RequestMainStageList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

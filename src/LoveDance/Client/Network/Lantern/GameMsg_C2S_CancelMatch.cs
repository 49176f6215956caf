/*
 * Cancels matchmaking. doEncode writes nothing, so the message type alone carries the request.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_CancelMatch : GameMsgBase
    {
        public GameMsg_C2S_CancelMatch()
            : base((int)GameMsgType.MSG_C2S_CancelMatch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Encodes a luck exchange sync request. The body is empty; the message type alone identifies the
 * request.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.LuckDraw
{
    public class GameMsg_C2S_SyncLuckExchange : GameMsgBase
    {
        public GameMsg_C2S_SyncLuckExchange()
            : base((int)GameMsgType.MSG_C2S_SyncLuckExchange)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

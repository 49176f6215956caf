/*
 * Encodes a luck draw sync request. The body is empty; the message type given to the base class is
 * the whole request.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.LuckDraw
{
    public class GameMsg_C2S_SyncLuckDraw : GameMsgBase
    {
        public GameMsg_C2S_SyncLuckDraw()
            : base((int)GameMsgType.MSG_C2S_SyncLuckDraw)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

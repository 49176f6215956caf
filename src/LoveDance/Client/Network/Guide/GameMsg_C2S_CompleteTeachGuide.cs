/*
 * Tells the server the teaching guide is done; the message has no body.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Guide
{
    public class GameMsg_C2S_CompleteTeachGuide : GameMsgBase
    {
        public GameMsg_C2S_CompleteTeachGuide()
            : base((int)GameMsgType.MSG_C2S_CompleteTeachGuide)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Writes nothing, so the message type alone carries the request.
            return true;
        }
    }
}

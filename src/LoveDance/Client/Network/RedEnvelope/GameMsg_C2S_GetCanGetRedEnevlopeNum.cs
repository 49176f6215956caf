/*
 * Client request for how many red envelopes can be opened; it has no body, so doEncode writes
 * nothing.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.RedEnvelope
{
    public class GameMsg_C2S_GetCanGetRedEnevlopeNum : GameMsgBase
    {
        public GameMsg_C2S_GetCanGetRedEnevlopeNum()
            : base((int)GameMsgType.MSG_C2S_GetCanGetRedEnevlopeNum)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Client request for the red envelope list; its body is empty, and doEncode only returns true.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.RedEnvelope
{
    public class GameMsg_C2S_GetRedEnvelopeList : GameMsgBase
    {
        public GameMsg_C2S_GetRedEnvelopeList()
            : base((int)GameMsgType.MSG_C2S_GetRedEnvelopeList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

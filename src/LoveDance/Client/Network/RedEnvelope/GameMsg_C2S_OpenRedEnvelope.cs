/*
 * Client request to open a red envelope, identified by one uint ID written by doEncode.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.RedEnvelope
{
    public class GameMsg_C2S_OpenRedEnvelope : GameMsgBase
    {
        public uint m_RedEnvelopeId = 0;

        public GameMsg_C2S_OpenRedEnvelope()
            : base((int)GameMsgType.MSG_C2S_OpenRedEnvelope)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RedEnvelopeId);

            return true;
        }
    }
}

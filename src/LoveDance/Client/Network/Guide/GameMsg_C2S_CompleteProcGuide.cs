/*
 * Tells the server which step of the process guide the client finished, sent as a single byte.
 */
namespace LoveDance.Client.Network.Guide
{
    public class GameMsg_C2S_CompleteProcGuide : GameMsgBase
    {
        public byte m_nProcGuideStep = 0;

        public GameMsg_C2S_CompleteProcGuide()
            : base((int)GameMsgType.MSG_C2S_CompleteProcGuide)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // A byte, so steps 0–255; this is the whole body.
            DataOut.PutByte(m_nProcGuideStep);

            return true;
        }
    }
}

/*
 * Requests matchmaking by writing two bytes, the mode and then the phone OS value; there is no
 * other payload.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_ApplyMatch : GameMsgBase
    {
        public byte m_nMode = 0;
        public byte m_nPhoneOS = 0;

        public GameMsg_C2S_ApplyMatch()
            : base((int)GameMsgType.MSG_C2S_ApplyMatch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nMode);
            DataOut.PutByte(m_nPhoneOS);

            return true;
        }
    }
}

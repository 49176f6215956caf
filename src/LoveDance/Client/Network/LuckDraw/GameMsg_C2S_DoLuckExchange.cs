/*
 * Encodes a luck exchange request whose whole payload is one int index.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.LuckDraw
{
    public class GameMsg_C2S_DoLuckExchange : GameMsgBase
    {
        public int m_Index = 0;

        public GameMsg_C2S_DoLuckExchange()
            : base((int)GameMsgType.MSG_C2S_DoLuckExchange)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The index is written as a signed int, with nothing else in the body.
            DataOut.PutInt(m_Index);

            return true;
        }
    }
}

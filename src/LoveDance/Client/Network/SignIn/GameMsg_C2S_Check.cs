/*
 * Builds the sign-in request: doEncode writes m_nDayId as a single uint and always returns true,
 * so callers set the day before encoding.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SignIn
{
    public class GameMsg_C2S_Check : GameMsgBase
    {
        public uint m_nDayId = 0;

        public GameMsg_C2S_Check()
            : base((int)GameMsgType.MSG_C2S_Check)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nDayId);

            return true;
        }
    }
}

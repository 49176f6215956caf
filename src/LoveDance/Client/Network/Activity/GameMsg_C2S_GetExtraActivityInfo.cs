/*
 * A request with no payload: doEncode writes nothing and returns true.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Activity
{
    public class GameMsg_C2S_GetExtraActivityInfo : GameMsgBase
    {
        public GameMsg_C2S_GetExtraActivityInfo()
            : base((int)GameMsgType.MSG_C2S_GetExtraActivityInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

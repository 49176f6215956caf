/*
 * Client request for the online reward with no payload. doEncode writes nothing and always returns
 * true, so the message type alone is what goes out.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SystemSetting
{
    public class GameMsg_C2S_GetOnlineReward : GameMsgBase
    {
        public GameMsg_C2S_GetOnlineReward()
            : base((int)GameMsgType.MSG_C2S_GetOnlineReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Client request for the VIP daily reward; doEncode writes nothing, so the message type is all
 * that is sent.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.VIP
{
    public class GameMSG_C2S_GetVIPExpReward : GameMsgBase
    {
        public GameMSG_C2S_GetVIPExpReward()
            : base((int)GameMsgType.MSG_C2S_GetVIPExpReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Client request to claim the reward of UC VIP level UCVIPlevel. The level is written by PutInt as
 * the only payload.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.VIP
{
    public class GameMsg_C2S_GetUCVIPReward : GameMsgBase
    {
        public int UCVIPlevel = 0;

        public GameMsg_C2S_GetUCVIPReward()
            : base((int)GameMsgType.MSG_C2S_GetUCVIPReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(UCVIPlevel);

            return true;
        }
    }
}

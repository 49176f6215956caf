/*
 * Client request for the achievement list; it has no payload, so doEncode writes no fields and
 * returns true.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Common;


namespace LoveDance.Client.Network.Achieve
{
    public class GameMsg_C2S_GetAchieveList : GameMsgBase
    {
        public GameMsg_C2S_GetAchieveList()
            : base((int)GameMsgType.MSG_C2S_GetAchieveList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

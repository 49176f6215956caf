/*
 * Client request for dance group shop info. It has no fields and doesn't override doEncode.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_DanceGroupShopGetInfo : GameMsgBase
    {
        public GameMsg_C2S_DanceGroupShopGetInfo()
            : base((int)GameMsgType.MSG_C2S_DanceGroupShopGetInfo)
        {
        }
    }
}

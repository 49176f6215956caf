/*
 * Client request for dance group activity star info. It has no fields and doesn't override
 * doEncode.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_DanceGroupActivityStarGetInfo : GameMsgBase
    {
        public GameMsg_C2S_DanceGroupActivityStarGetInfo()
            : base((int)GameMsgType.MSG_C2S_DanceGroupActivityStarGetInfo)
        {
        }
    }
}

/*
 * Client query for the time egg reward; it has no fields and no doEncode override.
 */
namespace LoveDance.Client.Network.TimeEgg
{
    public class GameMsg_C2S_QueryTimeEggReward : GameMsgBase
    {
        public GameMsg_C2S_QueryTimeEggReward()
            : base((int)GameMsgType.MSG_C2S_QueryTimeEggReward)
        {
        }
    }
}

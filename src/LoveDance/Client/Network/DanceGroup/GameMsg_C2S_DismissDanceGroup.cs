/*
 * Client request with no fields and no doEncode override.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_DismissDanceGroup : GameMsgBase
    {
        public GameMsg_C2S_DismissDanceGroup()
            : base((int)GameMsgType.MSG_C2S_DismissDanceGroup)
        {
        }
    }
}

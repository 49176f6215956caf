/*
 * Client request that carries no fields and doesn't override doEncode.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_CancelDismissDanceGroup : GameMsgBase
    {
        public GameMsg_C2S_CancelDismissDanceGroup()
            : base((int)GameMsgType.MSG_C2S_CancelDismissDanceGroup)
        {
        }
    }
}

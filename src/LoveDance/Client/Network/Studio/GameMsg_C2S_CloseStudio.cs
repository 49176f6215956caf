/*
 * A request that carries only its message type and no fields of its own.
 */
namespace LoveDance.Client.Network.Studio
{
    public class GameMsg_C2S_CloseStudio : GameMsgBase
    {
        public GameMsg_C2S_CloseStudio()
            : base((int)GameMsgType.MSG_C2S_CloseStudio)
        {
        }
    }
}

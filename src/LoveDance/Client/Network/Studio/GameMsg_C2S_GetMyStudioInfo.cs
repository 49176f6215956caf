/*
 * A fieldless request; its message type alone asks for the player's studio.
 */
namespace LoveDance.Client.Network.Studio
{
    public class GameMsg_C2S_GetMyStudioInfo : GameMsgBase
    {
        public GameMsg_C2S_GetMyStudioInfo()
            : base((int)GameMsgType.MSG_C2S_GetMyStudioInfo)
        {
        }
    }
}

/*
 * A fieldless request; its message type alone asks to leave the studio.
 */
namespace LoveDance.Client.Network.Studio
{
    public class GameMsg_C2S_QuitStudio : GameMsgBase
    {
        public GameMsg_C2S_QuitStudio()
            : base((int)GameMsgType.MSG_C2S_QuitStudio)
        {
        }
    }
}

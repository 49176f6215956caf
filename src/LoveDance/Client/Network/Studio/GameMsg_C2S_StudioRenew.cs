/*
 * A fieldless request; its message type alone asks to renew the studio.
 */
namespace LoveDance.Client.Network.Studio
{
    public class GameMsg_C2S_StudioRenew : GameMsgBase
    {
        public GameMsg_C2S_StudioRenew()
            : base((int)GameMsgType.MSG_C2S_StudioRenew)
        {
        }
    }
}

/*
 * Requests entry to the lobby. The body is empty, so the message type alone identifies the
 * request.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_EnterLobby : GameMsgBase
    {
        public GameMsg_C2S_EnterLobby()
            : base((int)GameMsgType.MSG_C2S_EnterLobby)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

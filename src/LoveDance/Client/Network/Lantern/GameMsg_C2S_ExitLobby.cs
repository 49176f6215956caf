/*
 * Leaves the lobby. doEncode adds no fields, so the request is only the message type with an empty
 * body.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_ExitLobby : GameMsgBase
    {
        public GameMsg_C2S_ExitLobby()
            : base((int)GameMsgType.MSG_C2S_ExitLobby)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Asks the server for the player's collected handbook entries; the request has no body.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    public class GameMsg_C2S_RequestMyCollectHandbook : GameMsgBase
    {
        public GameMsg_C2S_RequestMyCollectHandbook()
            : base((int)GameMsgType.MSG_C2S_RequestMyCollectHandbook)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Writes nothing; the message type alone is the request.
            return true;
        }
    }
}

/*
 * Encodes a request for the luck draw record list. The body is empty; the message type passed to
 * the base constructor identifies the request.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.LuckDraw
{
    public class GameMsg_C2S_RequestRecordList : GameMsgBase
    {
        public GameMsg_C2S_RequestRecordList()
            : base((int)GameMsgType.MSG_C2S_RequestRecordList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Sends the MALLAction enter-mall message; its body is empty, because doEncode writes nothing and
 * only the message type is sent.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Mall
{
    public class GameMsg_C2S_MALLAction_EnterMall : GameMsgBase
    {
        public GameMsg_C2S_MALLAction_EnterMall()
            : base((int)GameMsgType.MSG_C2S_MALLAction_EnterMall)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Client request for first payment rewards. doEncode writes nothing, so there is no state to fill
 * in first.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetFirstPaymentRewards : GameMsgBase
    {
        public GameMsg_C2S_GetFirstPaymentRewards()
            : base((int)GameMsgType.MSG_C2S_GetFirstPaymentRewards)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

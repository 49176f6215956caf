/*
 * Client request for cool down data, sent with an empty body because doEncode writes no fields.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetCoolDown : GameMsgBase
    {
        public GameMsg_C2S_GetCoolDown()
            : base((int)GameMsgType.MSG_C2S_GetCoolDown)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Client request for festival free gift info. It has no fields, so every instance encodes to the
 * same empty body.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetFestivalFreeGiftInfo : GameMsgBase
    {
        public GameMsg_C2S_GetFestivalFreeGiftInfo()
            : base((int)GameMsgType.MSG_C2S_GetFestivalFreeGiftInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

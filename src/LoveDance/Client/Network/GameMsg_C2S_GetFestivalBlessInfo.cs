/*
 * Client request for festival bless info, with no fields of its own and nothing written by
 * doEncode.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetFestivalBlessInfo : GameMsgBase
    {
        public GameMsg_C2S_GetFestivalBlessInfo()
            : base((int)GameMsgType.MSG_C2S_GetFestivalBlessInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

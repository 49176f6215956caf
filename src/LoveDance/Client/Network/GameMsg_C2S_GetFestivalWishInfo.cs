/*
 * Client request for festival wish info, carrying no data beyond its message type.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetFestivalWishInfo : GameMsgBase
    {
        public GameMsg_C2S_GetFestivalWishInfo()
            : base((int)GameMsgType.MSG_C2S_GetFestivalWishInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

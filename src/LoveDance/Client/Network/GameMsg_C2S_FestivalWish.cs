/*
 * Client request for a festival wish. doEncode writes no body and returns true, so the message
 * type alone carries the request.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_FestivalWish : GameMsgBase
    {
        public GameMsg_C2S_FestivalWish()
            : base((int)GameMsgType.MSG_C2S_FestivalWish)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

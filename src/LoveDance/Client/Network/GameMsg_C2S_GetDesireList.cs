/*
 * Client request for the desire list; the body is empty and doEncode always returns true.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetDesireList : GameMsgBase
    {
        public GameMsg_C2S_GetDesireList()
            : base((int)GameMsgType.MSG_C2S_GetDesireList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

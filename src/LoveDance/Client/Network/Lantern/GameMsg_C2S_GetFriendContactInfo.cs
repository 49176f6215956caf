/*
 * Requests friend contact info with an empty body; doEncode writes nothing and returns true.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_GetFriendContactInfo : GameMsgBase
    {
        public GameMsg_C2S_GetFriendContactInfo()
            : base((int)GameMsgType.MSG_C2S_GetFriendContactInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

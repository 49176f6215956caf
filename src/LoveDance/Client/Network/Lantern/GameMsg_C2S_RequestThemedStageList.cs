/*
 * Requests the themed stage list with an empty body; doEncode only returns true, as in
 * GameMsg_C2S_RequestMainStageList.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_RequestThemedStageList : GameMsgBase
    {
        public GameMsg_C2S_RequestThemedStageList()
            : base((int)GameMsgType.MSG_C2S_RequestThemedStageList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Client request for the quest list with an empty body; doEncode writes nothing and reports
 * success.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Quest
{
    public class GameMsg_C2S_GetQuestList : GameMsgBase
    {
        public GameMsg_C2S_GetQuestList()
            : base((int)GameMsgType.MSG_C2S_GetQuestList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Client request for dance group records. It has no fields and doesn't override doEncode.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_DanceGroupGetRecords : GameMsgBase
    {
        public GameMsg_C2S_DanceGroupGetRecords()
            : base((int)GameMsgType.MSG_C2S_DanceGroupGetRecords)
        {
        }
    }
}

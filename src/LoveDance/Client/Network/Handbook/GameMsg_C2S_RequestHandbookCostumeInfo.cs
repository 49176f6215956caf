/*
 * Asks the server for the handbook costume list; the request has no body.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    public class GameMsg_C2S_RequestHandbookCostumeInfo : GameMsgBase
    {
        public GameMsg_C2S_RequestHandbookCostumeInfo()
            : base((int)GameMsgType.MSG_C2S_RequestHandbookCostumeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Writes nothing; the reply comes back in pages.
            return true;
        }
    }
}

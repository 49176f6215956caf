/*
 * Asks the server for the player's data on one handbook costume, identified by a single unsigned
 * int.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    public class GameMsg_C2S_RequestCostumePersonalInfo : GameMsgBase
    {
        public uint mHandbookId = 0;

        public GameMsg_C2S_RequestCostumePersonalInfo()
            : base((int)GameMsgType.MSG_C2S_RequestCostumePersonalInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The handbook ID is the whole body.
            DataOut.PutUInt(mHandbookId);

            return true;
        }
    }
}

/*
 * Asks the server for the player's data on one cloth-effect suit, identified by a single unsigned
 * int.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    public class GameMsg_C2S_RequestClothEffectPersonalInfo : GameMsgBase
    {
        public uint mClothEffectSuitId = 0;

        public GameMsg_C2S_RequestClothEffectPersonalInfo()
            : base((int)GameMsgType.MSG_C2S_RequestClothEffectPersonalInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The suit ID is the whole body, written as a uint.
            DataOut.PutUInt(mClothEffectSuitId);

            return true;
        }
    }
}

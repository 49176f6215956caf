/*
 * Requests opening the pet egg; no fields, no doEncode override.
 */
namespace LoveDance.Client.Network.Pet
{
    public class GameMsg_C2S_PetOpenEgg : GameMsgBase
    {
        public GameMsg_C2S_PetOpenEgg()
            : base((int)GameMsgType.MSG_C2S_PetOpenEgg)
        {
        }
    }
}

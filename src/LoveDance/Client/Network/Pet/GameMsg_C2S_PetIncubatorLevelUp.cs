/*
 * Requests an incubator level-up; no fields, no doEncode override.
 */
namespace LoveDance.Client.Network.Pet
{
    public class GameMsg_C2S_PetIncubatorLevelUp : GameMsgBase
    {
        public GameMsg_C2S_PetIncubatorLevelUp()
            : base((int)GameMsgType.MSG_C2S_PetIncubatorLevelUp)
        {
        }
    }
}

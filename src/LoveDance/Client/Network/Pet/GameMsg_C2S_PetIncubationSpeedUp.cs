/*
 * Requests an incubation speed-up; adds no fields and no doEncode override.
 */
namespace LoveDance.Client.Network.Pet
{
    public class GameMsg_C2S_PetIncubationSpeedUp : GameMsgBase
    {
        public GameMsg_C2S_PetIncubationSpeedUp()
            : base((int)GameMsgType.MSG_C2S_PetIncubationSpeedUp)
        {
        }
    }
}

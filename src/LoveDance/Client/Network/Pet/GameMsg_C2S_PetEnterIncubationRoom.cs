using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// Asks to enter the pet incubation room.
    /// </summary>
    public class GameMsg_C2S_PetEnterIncubationRoom : GameMsgBase
    {
        public GameMsg_C2S_PetEnterIncubationRoom()
            : base((int)GameMsgType.MSG_C2S_PetEnterIncubationRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

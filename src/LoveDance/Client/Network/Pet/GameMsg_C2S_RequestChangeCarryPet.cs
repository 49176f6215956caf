/*
 * Asks to carry a different pet in the given scene.
 */
namespace LoveDance.Client.Network.Pet
{
    public class GameMsg_C2S_RequestChangeCarryPet : GameMsgBase
    {
        public uint m_nNewPetID = 0;
        public byte m_nSceneID = 0;

        public GameMsg_C2S_RequestChangeCarryPet()
            : base((int)GameMsgType.MSG_C2S_RequestChangeCarryPet)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Five bytes: the four-byte pet ID, then the one-byte scene ID; the order must match
            // how the server reads them.
            DataOut.PutUInt(m_nNewPetID);
            DataOut.PutByte(m_nSceneID);

            return true;
        }
    }
}

/*
 * Asks to stop carrying the pet in a scene.
 */
namespace LoveDance.Client.Network.Pet
{
    public class GameMsg_C2S_RequestUnloadCarryPet : GameMsgBase
    {
        public byte m_nSceneID = 0;

        public GameMsg_C2S_RequestUnloadCarryPet()
            : base((int)GameMsgType.MSG_C2S_RequestUnloadCarryPet)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is just the one-byte scene ID.
            DataOut.PutByte(m_nSceneID);

            return true;
        }
    }
}

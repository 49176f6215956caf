/*
 * Decodes the one-byte result of starting an incubation.
 */
namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// m_nErrorCode 0 is success.
    /// </summary>
    public class GameMsg_S2C_PetStartIncubationRes : GameMsgBase
    {
        public byte m_nErrorCode = 0;

        public GameMsg_S2C_PetStartIncubationRes()
            : base((int)GameMsgType.MSG_S2C_Pet_StartIncubationRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Any nonzero byte is a failure code; the body has no other field.
            m_nErrorCode = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetStartIncubationRes();
        }
    }
}

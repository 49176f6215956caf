/*
 * Reports the player's pet dance emotion to the server.
 */
namespace LoveDance.Client.Network.Pet
{
    public class GameMsg_C2S_ReportPetDanceEmotion : GameMsgBase
    {
        public byte m_nPetEmotionType = 0;

        public GameMsg_C2S_ReportPetDanceEmotion()
            : base((int)GameMsgType.MSG_C2S_ReportPetDanceEmotion)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is this single byte, so emotion values must fit in 0 to 255.
            DataOut.PutByte(m_nPetEmotionType);

            return true;
        }
    }
}

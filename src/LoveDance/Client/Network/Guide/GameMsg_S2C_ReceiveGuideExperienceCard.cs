/*
 * Decodes the server's answer to the guide experience card request as a single result byte.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Guide
{
    /// <summary>
    /// m_Res 0 is success.
    /// </summary>
    public class GameMsg_S2C_ReceiveGuideExperienceCard : GameMsgBase
    {
        /// <summary>
        /// Zero until decoded, which matches the success value, so check that decoding has run.
        /// </summary>
        public byte m_Res = 0;

        public GameMsg_S2C_ReceiveGuideExperienceCard()
            : base((int)GameMsgType.MSG_S2C_ReceiveGuideExperienceCard)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole body is this single byte.
            m_Res = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReceiveGuideExperienceCard();
        }
    }
}

/*
 * Asks the server for the guide experience card; the request has no body.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Guide
{
    public class GameMsg_C2S_ReceiveGuideExperienceCard : GameMsgBase
    {
        public GameMsg_C2S_ReceiveGuideExperienceCard()
            : base((int)GameMsgType.MSG_C2S_ReceiveGuideExperienceCard)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Writes nothing; the message type alone is the request.
            return true;
        }
    }
}

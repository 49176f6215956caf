/*
 * Asks for the experience card's info; doEncode writes nothing, so the message type alone
 * identifies the request.
 */
namespace LoveDance.Client.Network.MonthCard
{
    /// <summary>
    /// Request with an empty body.
    /// </summary>
    public class GameMsg_C2S_ExperienceCardInfo : GameMsgBase
    {
        public GameMsg_C2S_ExperienceCardInfo()
            : base((int)GameMsgType.MSG_C2S_ExperienceCardInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

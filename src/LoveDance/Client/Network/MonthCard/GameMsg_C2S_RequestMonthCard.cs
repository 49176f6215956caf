/*
 * Asks for the month card; because doEncode adds no bytes, only the message type reaches the
 * server.
 */
namespace LoveDance.Client.Network.MonthCard
{
    /// <summary>
    /// Request with an empty body.
    /// </summary>
    public class GameMsg_C2S_RequestMonthCard : GameMsgBase
    {
        public GameMsg_C2S_RequestMonthCard()
            : base((int)GameMsgType.MSG_C2S_RequestMonthCard)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

/*
 * Asks for a compulsory divorce. Only the message type is sent, with no fields.
 */
namespace LoveDance.Client.Network.Divorce
{
    public class GameMsg_C2S_RequestCompulsoryDivorce : GameMsgBase
    {
        public GameMsg_C2S_RequestCompulsoryDivorce()
            : base((int)GameMsgType.MSG_C2S_RequestCompulsoryDivorce)
        {
        }
    }
}

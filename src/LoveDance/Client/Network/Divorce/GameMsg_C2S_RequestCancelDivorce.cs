/*
 * Asks to cancel the divorce. The message carries only its type, with no fields.
 */
namespace LoveDance.Client.Network.Divorce
{
    public class GameMsg_C2S_RequestCancelDivorce : GameMsgBase
    {
        public GameMsg_C2S_RequestCancelDivorce()
            : base((int)GameMsgType.MSG_C2S_RequestCancelDivorce)
        {
        }
    }
}

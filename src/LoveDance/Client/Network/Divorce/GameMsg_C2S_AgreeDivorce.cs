/*
 * Agrees to the divorce. The message sends only its type, with no fields.
 */
namespace LoveDance.Client.Network.Divorce
{
    public class GameMsg_C2S_AgreeDivorce : GameMsgBase
    {
        public GameMsg_C2S_AgreeDivorce()
            : base((int)GameMsgType.MSG_C2S_AgreeDivorce)
        {
        }
    }
}

/*
 * Asks to enter the challenge. The message sends its type and no fields.
 */
namespace LoveDance.Client.Network.DanceGroupChallenge
{
    public class GameMsg_C2S_RequestEnterChallenge : GameMsgBase
    {
        public GameMsg_C2S_RequestEnterChallenge()
            : base((int)GameMsgType.MSG_C2S_RequestEnterChallenge)
        {
        }
    }
}

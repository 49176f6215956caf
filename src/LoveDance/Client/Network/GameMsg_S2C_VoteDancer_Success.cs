/*
 * Signals that voting for a dancer succeeded; with no doDecode override, decoding falls to
 * GameMsgBase.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_VoteDancer_Success : GameMsgBase
    {
        public GameMsg_S2C_VoteDancer_Success()
            : base((int)GameMsgType.MSG_S2C_VoteDancer_Success)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_VoteDancer_Success();
        }
    }
}

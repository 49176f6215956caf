/*
 * Signals that quitting a studio failed; there is no doDecode override, so decoding falls to
 * GameMsgBase.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_QuitStudioFail : GameMsgBase
    {
        public GameMsg_S2C_QuitStudioFail()
            : base((int)GameMsgType.MSG_S2C_QuitStudioFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitStudioFail();
        }
    }
}

/*
 * Signals that cancelling a divorce request succeeded; with no doDecode override, decoding falls
 * to GameMsgBase.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_RequestCancelDivorceSuc : GameMsgBase
    {
        public GameMsg_S2C_RequestCancelDivorceSuc()
            : base((int)GameMsgType.MSG_S2C_RequestCancelDivorceSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCancelDivorceSuc();
        }
    }
}

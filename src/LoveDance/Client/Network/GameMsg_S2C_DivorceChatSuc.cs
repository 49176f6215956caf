/*
 * Stands for the server's MSG_S2C_DivorceChatSuc message; with no doDecode override, its decoding
 * is whatever GameMsgBase does.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_DivorceChatSuc : GameMsgBase
    {
        public GameMsg_S2C_DivorceChatSuc()
            : base((int)GameMsgType.MSG_S2C_DivorceChatSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DivorceChatSuc();
        }
    }
}

/*
 * Stands for the server's MSG_S2C_DivorceSendGiftSuc message; it has no fields and no doDecode
 * override, so GameMsgBase handles decoding.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_DivorceSendGiftSuc : GameMsgBase
    {
        public GameMsg_S2C_DivorceSendGiftSuc()
            : base((int)GameMsgType.MSG_S2C_DivorceSendGiftSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DivorceSendGiftSuc();
        }
    }
}

/*
 * Stands for MSG_S2C_InviteStudioPlayerSuc; it declares no fields and leaves doDecode to
 * GameMsgBase.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_InviteStudioPlayerSuc : GameMsgBase
    {
        public GameMsg_S2C_InviteStudioPlayerSuc()
            : base((int)GameMsgType.MSG_S2C_InviteStudioPlayerSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            // A new instance per call.
            return new GameMsg_S2C_InviteStudioPlayerSuc();
        }
    }
}

/*
 * Stands for MSG_S2C_InviteAmusementPlayerSuc; with no fields and no doDecode override, decoding
 * falls to whatever GameMsgBase defines.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_InviteAmusementPlayerSuc : GameMsgBase
    {
        public GameMsg_S2C_InviteAmusementPlayerSuc()
            : base((int)GameMsgType.MSG_S2C_InviteAmusementPlayerSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteAmusementPlayerSuc();
        }
    }
}

/*
 * Stands for MSG_S2C_KickPlayerSuc; it has no fields and no doDecode override, so GameMsgBase
 * decides how it decodes.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_KickPlayerSuc : GameMsgBase
    {
        public GameMsg_S2C_KickPlayerSuc()
            : base((int)GameMsgType.MSG_S2C_KickPlayerSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_KickPlayerSuc();
        }
    }
}

/*
 * Stands for MSG_S2C_GetMyStudioInfoFail; it adds no fields and does not override doDecode,
 * leaving decoding to GameMsgBase.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_GetMyStudioInfoFail : GameMsgBase
    {
        public GameMsg_S2C_GetMyStudioInfoFail()
            : base((int)GameMsgType.MSG_S2C_GetMyStudioInfoFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMyStudioInfoFail();
        }
    }
}

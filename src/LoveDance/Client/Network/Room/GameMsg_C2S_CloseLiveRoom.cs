/*
 * Asks the server to close the live room. It sets only its message type and writes no fields of
 * its own.
 */
namespace LoveDance.Client.Network.Room
{
    public class GameMsg_C2S_CloseLiveRoom : GameMsgBase
    {
        public GameMsg_C2S_CloseLiveRoom()
            : base((int)GameMsgType.MSG_C2S_CloseLiveRoom)
        {
        }
    }
}

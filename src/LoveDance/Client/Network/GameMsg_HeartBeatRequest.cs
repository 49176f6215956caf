/*
 * Decoding class for a message whose body is empty. doDecode reads nothing and succeeds, and
 * CreateMsg returns a new instance each time it is called.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// The server's heartbeat; empty body, answered by GameMsg_HeartBeatResponse.
    /// </summary>
    public class GameMsg_HeartBeatRequest : GameMsgBase
    {
        public GameMsg_HeartBeatRequest()
            : base((int)GameMsgType.MSG_HeartBeatRequest)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_HeartBeatRequest();
        }
    }
}

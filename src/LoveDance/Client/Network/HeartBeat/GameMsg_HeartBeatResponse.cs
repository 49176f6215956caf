namespace LoveDance.Client.Network.HeartBeat
{
    /// <summary>
    /// The answer to the server's heartbeat; empty body.
    /// </summary>
    public class GameMsg_HeartBeatResponse : GameMsgBase
    {
        public GameMsg_HeartBeatResponse()
            : base((int)GameMsgType.MSG_HeartBeatResponse)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

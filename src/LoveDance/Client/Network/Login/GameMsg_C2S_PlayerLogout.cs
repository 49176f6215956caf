using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Login
{
    /// <summary>
    /// Request with an empty body; the server ends the session and closes the connection.
    /// </summary>
    public class GameMsg_C2S_PlayerLogout : GameMsgBase
    {
        public GameMsg_C2S_PlayerLogout()
            : base((int)GameMsgType.MSG_C2S_PlayerLogout)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

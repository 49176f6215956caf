namespace LoveDance.Client.Network
{
    /// <summary>
    /// Raised by NetworkMgr when the connection to the game server is lost or closed; it never travels
    /// on the wire.
    /// </summary>
    public class GAMEMSG_SYSTEM_disconnect : GameMsgBase
    {
        public GAMEMSG_SYSTEM_disconnect()
            : base((int)GameMsgType.MSG_S2C_Disconnect)
        {
        }
    }
}

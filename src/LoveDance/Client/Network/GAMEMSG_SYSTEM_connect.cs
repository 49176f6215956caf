namespace LoveDance.Client.Network
{
    /// <summary>
    /// Raised by NetworkMgr when a connect to the game server ends; it never travels on the wire.
    /// </summary>
    public class GAMEMSG_SYSTEM_connect : GameMsgBase
    {
        public bool m_bSucceed = false;

        public GAMEMSG_SYSTEM_connect()
            : base((int)GameMsgType.MSG_SYSTEM_connect)
        {
        }
    }
}

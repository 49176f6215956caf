/*
 * Decodes the server's failure reply to a request to change the amusement room host. The whole
 * payload is the tips key string.
 */
namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// m_strError is the tips key to show.
    /// </summary>
    public class GameMsg_S2C_ChangeAmusementRoomHostFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_ChangeAmusementRoomHostFail()
            : base((int)GameMsgType.MSG_S2C_ChangeAmusementRoomHostFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // doDecode always returns true and never checks the key. It is empty only when the
            // server sends an empty string.
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeAmusementRoomHostFail();
        }
    }
}

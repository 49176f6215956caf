/*
 * Decodes the server's failure reply to an amusement invite response. The payload is one string,
 * read with GetPerfixString into m_strError, which is the tips key to show.
 */
namespace LoveDance.Client.Network.Amusement
{
    public class GameMsg_S2C_AmusementInviteResponseFail : GameMsgBase
    {
        public string m_strError = string.Empty;    // tips key

        public GameMsg_S2C_AmusementInviteResponseFail()
            : base((int)GameMsgType.MSG_S2C_AmusementInviteResponseFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AmusementInviteResponseFail();
        }
    }
}

/*
 * Server reply when an invite fails; doDecode reads its one length-prefixed string, and CreateMsg
 * gives a blank instance to decode into.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// m_strError is the key of the tips text to show.
    /// </summary>
    public class GameMsg_S2C_InvitePlayerFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_InvitePlayerFail()
            : base((int)GameMsgType.MSG_S2C_InvitePlayerFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InvitePlayerFail();
        }
    }
}

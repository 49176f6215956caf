/*
 * Decodes a failed invitation reply whose only payload is the error text, read with
 * GetPerfixString.
 */
namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_S2C_InviteeFail : GameMsgBase
    {
        public string m_strError = string.Empty;    // tips key

        public GameMsg_S2C_InviteeFail()
            : base((int)GameMsgType.MSG_S2C_InviteeFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The text read here replaces the empty default.
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteeFail();
        }
    }
}

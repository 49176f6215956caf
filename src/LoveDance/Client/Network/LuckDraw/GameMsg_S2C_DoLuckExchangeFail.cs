/*
 * Decodes a failed luck exchange reply whose only payload is an error text, read with
 * GetPerfixString.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.LuckDraw
{
    public class GameMsg_S2C_DoLuckExchangeFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_DoLuckExchangeFail()
            : base((int)GameMsgType.MSG_S2C_DoLuckExchangeFail)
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
            return new GameMsg_S2C_DoLuckExchangeFail();
        }
    }
}

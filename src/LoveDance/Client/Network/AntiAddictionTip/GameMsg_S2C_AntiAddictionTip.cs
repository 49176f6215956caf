/*
 * Decodes an anti-addiction tip from the server. The payload is one string, read into
 * m_strTipText.
 */
namespace LoveDance.Client.Network.AntiAddictionTip
{
    public class GameMsg_S2C_AntiAddictionTip : GameMsgBase
    {
        public string m_strTipText = string.Empty;

        public GameMsg_S2C_AntiAddictionTip()
            : base((int)GameMsgType.MSG_S2C_AntiAddictionTip)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strTipText = DataIn.GetPerfixString();

            return true;
        }

        /// <summary>
        /// Returns a new instance with an empty m_strTipText, for doDecode to fill.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AntiAddictionTip();
        }
    }
}

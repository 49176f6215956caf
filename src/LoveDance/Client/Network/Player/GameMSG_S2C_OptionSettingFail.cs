/*
 * Server reply when a setting change fails; its body is one length-prefixed string read by
 * doDecode.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// m_strErr is the reason to show.
    /// </summary>
    public class GameMSG_S2C_OptionSettingFail : GameMsgBase
    {
        public string m_strErr = string.Empty;

        public GameMSG_S2C_OptionSettingFail()
            : base((int)GameMsgType.MSG_S2C_OptionSettingFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strErr = DataIn.GetPerfixString();

            return true;
        }

        /// <summary>
        /// Gives a blank instance for each received message to decode into.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OptionSettingFail();
        }
    }
}

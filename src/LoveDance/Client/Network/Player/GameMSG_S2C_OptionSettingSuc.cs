/*
 * Server reply when a setting change succeeds, carrying the option number and its new state as two
 * bytes read in that order.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// The setting now has the state the server kept.
    /// </summary>
    public class GameMSG_S2C_OptionSettingSuc : GameMsgBase
    {
        public byte m_nOption = 0;
        public byte m_bState = 0;

        public GameMSG_S2C_OptionSettingSuc()
            : base((int)GameMsgType.MSG_S2C_OptionSettingSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOption = DataIn.GetByte();
            m_bState = DataIn.GetByte();

            return true;
        }

        /// <summary>
        /// Returns a fresh instance so each received message decodes into its own object.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OptionSettingSuc();
        }
    }
}

/*
 * Decodes one boolean telling whether recharging gives rewards at the moment.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// Whether recharging gives rewards now.
    /// </summary>
    public class GameMsg_S2C_RechargeRewardsEnableSuc : GameMsgBase
    {
        /// <summary>
        /// Stays false until doDecode runs, so a message that was never decoded reads as off.
        /// </summary>
        public bool m_bRewardOpenFlag = false;

        public GameMsg_S2C_RechargeRewardsEnableSuc()
            : base((int)GameMsgType.MSG_S2C_RechargeRewardsEnableSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body is this single bool; nothing follows it.
            m_bRewardOpenFlag = DataIn.GetBool();

            return true;
        }

        /// <summary>
        /// A fresh instance per receipt, so the flag always starts at its false default.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RechargeRewardsEnableSuc();
        }
    }
}

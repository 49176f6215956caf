/*
 * Decodes a single boolean flag for the first-payment rewards state.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_FirstPaymentStateChange : GameMsgBase
    {
        public bool m_bFirstPaymentRewardsIsOpen = false;

        /// <summary>
        /// The message id used is MSG_S2C_SyncFirstRechargeGiftState.
        /// </summary>
        public GameMsg_S2C_FirstPaymentStateChange()
            : base((int)GameMsgType.MSG_S2C_SyncFirstRechargeGiftState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Read with GetBool; false until a message is decoded.
            m_bFirstPaymentRewardsIsOpen = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FirstPaymentStateChange();
        }
    }
}

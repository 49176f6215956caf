/*
 * Decodes one boolean telling whether this device may not recharge.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// Whether this device is barred from recharging.
    /// </summary>
    public class GameMsg_S2C_ValidChargeDevice : GameMsgBase
    {
        /// <summary>
        /// True means the device is barred; false until decoded.
        /// </summary>
        public bool m_RechargeBlacklist = false;

        public GameMsg_S2C_ValidChargeDevice()
            : base((int)GameMsgType.MSG_S2C_ValidChargeDevice)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole body is this single bool.
            m_RechargeBlacklist = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            // New instance per receipt, so the flag starts false.
            return new GameMsg_S2C_ValidChargeDevice();
        }
    }
}

/*
 * Client request that sends a setting number and its state as one byte each, in that order.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// Turns a game setting (a GameSettingType) on (1) or off (0).
    /// </summary>
    public class GameMSG_C2S_OptionSetting : GameMsgBase
    {
        public byte m_nOption = 0;
        /// <summary>
        /// Sent as set; doEncode does not check that it is 0 or 1.
        /// </summary>
        public byte m_bState = 0;

        public GameMSG_C2S_OptionSetting()
            : base((int)GameMsgType.MSG_C2S_OptionSetting)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nOption);
            DataOut.PutByte(m_bState);

            return true;
        }
    }
}

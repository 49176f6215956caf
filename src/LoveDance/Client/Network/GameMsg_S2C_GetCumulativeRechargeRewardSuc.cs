/*
 * Decodes MSG_S2C_GetCumulativeRechargeRewardSuc, whose body is one byte giving the stage taken.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// The stage of the recharge activity taken.
    /// </summary>
    public class GameMsg_S2C_GetCumulativeRechargeRewardSuc : GameMsgBase
    {
        /// <summary>
        /// A byte, so stages range from 0 to 255; it is also 0 before decoding.
        /// </summary>
        public byte m_nLevel = 0;

        public GameMsg_S2C_GetCumulativeRechargeRewardSuc()
            : base((int)GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Only one byte is read.
            m_nLevel = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeRechargeRewardSuc();
        }
    }
}

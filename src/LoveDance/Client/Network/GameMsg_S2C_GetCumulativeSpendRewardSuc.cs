/*
 * Decodes MSG_S2C_GetCumulativeSpendRewardSuc, a one-byte body naming the spending stage taken.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// The stage of the spending activity taken.
    /// </summary>
    public class GameMsg_S2C_GetCumulativeSpendRewardSuc : GameMsgBase
    {
        /// <summary>
        /// Holds 0 to 255; stays 0 until doDecode runs.
        /// </summary>
        public byte m_nLevel = 0;

        public GameMsg_S2C_GetCumulativeSpendRewardSuc()
            : base((int)GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Reads exactly one byte from DataIn.
            m_nLevel = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeSpendRewardSuc();
        }
    }
}

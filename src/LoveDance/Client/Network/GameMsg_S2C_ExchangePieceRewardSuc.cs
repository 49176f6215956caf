/*
 * Decodes MSG_S2C_ExchangePieceRewardSuc as a one-byte reward index followed by an unsigned 32-bit
 * piece count.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// The lantern piece reward m_RewardIndex was exchanged; m_PieceCount pieces are left.
    /// </summary>
    public class GameMsg_S2C_ExchangePieceRewardSuc : GameMsgBase
    {
        /// <summary>
        /// A byte, so indexes run from 0 to 255.
        /// </summary>
        public byte m_RewardIndex = 0;
        public uint m_PieceCount = 0;

        public GameMsg_S2C_ExchangePieceRewardSuc()
            : base((int)GameMsgType.MSG_S2C_ExchangePieceRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The index must be read before the count to match the wire order.
            m_RewardIndex = DataIn.GetByte();
            m_PieceCount = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExchangePieceRewardSuc();
        }
    }
}

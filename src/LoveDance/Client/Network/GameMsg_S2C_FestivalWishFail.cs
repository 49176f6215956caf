/*
 * Decodes MSG_S2C_FestivalWishFail, whose only payload is an unsigned 16-bit error code.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_ErrorType is a FestivalWishError.
    /// </summary>
    public class GameMsg_S2C_FestivalWishFail : GameMsgBase
    {
        /// <summary>
        /// Kept as a raw ushort; doDecode does no conversion or range check.
        /// </summary>
        public ushort m_ErrorType = 0;

        public GameMsg_S2C_FestivalWishFail()
            : base((int)GameMsgType.MSG_S2C_FestivalWishFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Only one ushort is read.
            m_ErrorType = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FestivalWishFail();
        }
    }
}

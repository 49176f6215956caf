/*
 * Decodes MSG_S2C_GetFestivalGiftFail, which carries one unsigned 16-bit error code.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_GetFestivalGiftFail : GameMsgBase
    {
        /// <summary>
        /// Stored raw; doDecode neither converts nor checks the value.
        /// </summary>
        public ushort m_ErrorType = 0;

        public GameMsg_S2C_GetFestivalGiftFail()
            : base((int)GameMsgType.MSG_S2C_GetFestivalGiftFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The only field read.
            m_ErrorType = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalGiftFail();
        }
    }
}

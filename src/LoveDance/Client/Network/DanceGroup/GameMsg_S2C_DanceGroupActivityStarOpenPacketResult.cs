/*
 * Server reply to opening an activity star packet: a 32-bit error code and the star level it
 * concerns.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nErrorCode 0: the packet of star level m_nStarLevel was opened (a
    /// DanceGroupActivityStarOpenPacketError else).
    /// </summary>
    public class GameMsg_S2C_DanceGroupActivityStarOpenPacketResult : GameMsgBase
    {
        public int m_nErrorCode = 0;
        public ushort m_nStarLevel = 0;

        public GameMsg_S2C_DanceGroupActivityStarOpenPacketResult()
            : base((int)GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetInt();
            // The level is read even when the error code is nonzero, so both fields are always
            // filled from the payload.
            m_nStarLevel = DataIn.GetUShort();

            return true;
        }

        /// <summary>
        /// Static factory for a new instance.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarOpenPacketResult();
        }
    }
}

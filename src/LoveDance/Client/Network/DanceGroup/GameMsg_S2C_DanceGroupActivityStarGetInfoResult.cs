/*
 * Server reply to a request for the activity star, whose body depends on a leading 32-bit error
 * code.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The group's activity star; it follows the error code when that is 0.
    /// </summary>
    public class GameMsg_S2C_DanceGroupActivityStarGetInfoResult : GameMsgBase
    {
        public int m_nErrorCode = 0;
        public DanceGroupActivityInfo m_ActivityInfo = new DanceGroupActivityInfo();

        public GameMsg_S2C_DanceGroupActivityStarGetInfoResult()
            : base((int)GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetInt();
            // On any nonzero code nothing more is read, so m_ActivityInfo keeps the values it was
            // constructed with.
            if (m_nErrorCode == 0)
            {
                m_ActivityInfo.doDecode(DataIn);
            }

            return true;
        }

        /// <summary>
        /// Factory; each new instance has its own DanceGroupActivityInfo.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarGetInfoResult();
        }
    }
}

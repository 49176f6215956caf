/*
 * Decodes the ceremony apply count as one signed int.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_SyncCermonyApplyTimes : GameMsgBase
    {
        /// <summary>
        /// Signed, so a negative value would come through as is; it is 0 until decoded.
        /// </summary>
        public int m_nCeremonyApplyCount = 0;

        public GameMsg_S2C_SyncCermonyApplyTimes()
            : base((int)GameMsgType.MSG_S2C_SyncCermonyApplyTimes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole body is this single read.
            m_nCeremonyApplyCount = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCermonyApplyTimes();
        }
    }
}

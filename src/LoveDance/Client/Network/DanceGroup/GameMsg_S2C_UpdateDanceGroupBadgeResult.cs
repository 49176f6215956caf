/*
 * Server reply to a group badge change, one result byte.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nResult 0 is success; each value has its tip "DanceGroup_ChangeLogoRes_<n>".
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupBadgeResult : GameMsgBase
    {
        public byte m_nResult = 0;

        public GameMsg_S2C_UpdateDanceGroupBadgeResult()
            : base((int)GameMsgType.MSG_S2C_UpdateDanceGroupBadgeResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A single byte from 0 to 255 is the entire payload, and decoding always returns true.
            m_nResult = DataIn.GetByte();

            return true;
        }

        /// <summary>
        /// Factory returning a new instance.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupBadgeResult();
        }
    }
}

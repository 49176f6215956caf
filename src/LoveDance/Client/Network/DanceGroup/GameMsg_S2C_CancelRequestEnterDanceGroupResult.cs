/*
 * Server reply to withdrawing a request to join a group, decoded from one result byte.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nResult 0 is success; each other value has its tip "DanceGroup_CancelApplyError_<n>".
    /// </summary>
    public class GameMsg_S2C_CancelRequestEnterDanceGroupResult : GameMsgBase
    {
        public byte m_nResult = 0;

        public GameMsg_S2C_CancelRequestEnterDanceGroupResult()
            : base((int)GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Only one byte is read, so the result ranges from 0 to 255 and no bounds check is
            // applied.
            m_nResult = DataIn.GetByte();

            return true;
        }

        /// <summary>
        /// Factory returning a new, undecoded instance as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CancelRequestEnterDanceGroupResult();
        }
    }
}

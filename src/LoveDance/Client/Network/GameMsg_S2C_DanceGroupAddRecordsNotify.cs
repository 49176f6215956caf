/*
 * Decodes a MSG_S2C_DanceGroupAddRecordsNotify message by handing the whole body to one
 * DanceGroupRecordInfo, which reads its own fields from the buffer.
 */
using LoveDance.Client.Network.DanceGroup;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// A record was added to the player's dance group.
    /// </summary>
    public class GameMsg_S2C_DanceGroupAddRecordsNotify : GameMsgBase
    {
        /// <summary>
        /// Created with the message, so it is never null, and a second decode writes into the same
        /// object.
        /// </summary>
        public DanceGroupRecordInfo m_recordInfo = new DanceGroupRecordInfo();

        public GameMsg_S2C_DanceGroupAddRecordsNotify()
            : base((int)GameMsgType.MSG_S2C_DanceGroupAddRecordsNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_recordInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupAddRecordsNotify();
        }
    }
}

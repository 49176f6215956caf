/*
 * Server notice at a day change, decoded into a list of group records.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// A new day began: the group's records as they are now.
    /// </summary>
    public class GameMsg_S2C_DanceGroupChangeDayNotify : GameMsgBase
    {
        public List<DanceGroupRecordInfo> m_recordList = new List<DanceGroupRecordInfo>();

        public GameMsg_S2C_DanceGroupChangeDayNotify()
            : base((int)GameMsgType.MSG_S2C_DanceGroupChangeDayNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The list is cleared first, so decoding the same instance twice leaves only the
            // latest records rather than appending to the old ones.
            m_recordList.Clear();
            // A 16-bit count precedes the records, limiting them to 65535; a count of 0 leaves the
            // list empty.
            ushort recordListCount = DataIn.GetUShort();
            for (int i = 0; i < recordListCount; i++)
            {
                // Each record gets its own object, so list entries never share state.
                DanceGroupRecordInfo item = new DanceGroupRecordInfo();
                item.doDecode(DataIn);
                m_recordList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupChangeDayNotify();
        }
    }
}

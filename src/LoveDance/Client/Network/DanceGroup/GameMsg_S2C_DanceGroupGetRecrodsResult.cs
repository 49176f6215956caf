/*
 * Server reply carrying the group's record list after an error byte.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_S2C_DanceGroupGetRecrodsResult : GameMsgBase
    {
        public byte m_nErrorCode = 0;
        public List<DanceGroupRecordInfo> m_recordList = new List<DanceGroupRecordInfo>();

        public GameMsg_S2C_DanceGroupGetRecrodsResult()
            : base((int)GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();
            // Cleared before reading, so a reused instance holds only the newest records.
            m_recordList.Clear();
            // The count and records are read whatever the error byte says; a count of 0 yields an
            // empty list.
            ushort recordListCount = DataIn.GetUShort();
            for (int i = 0; i < recordListCount; i++)
            {
                // A new record object for each entry, each decoding its own fields from the shared
                // buffer.
                DanceGroupRecordInfo item = new DanceGroupRecordInfo();
                item.doDecode(DataIn);
                m_recordList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupGetRecrodsResult();
        }
    }
}

/*
 * Decodes the luck draw record list as a ushort count followed by that many LuckDrawRecordInfo
 * records.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.LuckDraw
{
    /// <summary>
    /// The latest draws of all players.
    /// </summary>
    public class GameMsg_S2C_RequestRecordListRes : GameMsgBase
    {
        public List<LuckDrawRecordInfo> m_RecordList = new List<LuckDrawRecordInfo>();

        public GameMsg_S2C_RequestRecordListRes()
            : base((int)GameMsgType.MSG_S2C_RequestRecordListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first makes a reused instance replace its old records instead of adding to
            // them.
            m_RecordList.Clear();
            // A count of zero leaves the list empty; at most 65535 records fit.
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                LuckDrawRecordInfo info = new LuckDrawRecordInfo();
                info.doDecode(DataIn);
                m_RecordList.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestRecordListRes();
        }
    }
}

/*
 * Decodes a list of heart-beat team marks: doDecode reads a ushort count, then has a new
 * HeartBeatMarkInfo decode itself once per entry, in order, from the same buffer.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Room
{
    public class GameMsg_S2C_UpdateHeartBeatMark : GameMsgBase
    {
        public List<HeartBeatMarkInfo> m_HeartBeatMarkInfo = new List<HeartBeatMarkInfo>();

        public GameMsg_S2C_UpdateHeartBeatMark()
            : base((int)GameMsgType.MSG_S2C_UpdateHeartBeatMark)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first keeps entries from an earlier decode out of the list; a count of 0
            // leaves it empty.
            m_HeartBeatMarkInfo.Clear();
            ushort heartBeatMarkInfoCount = DataIn.GetUShort();
            for (int i = 0; i < heartBeatMarkInfoCount; i++)
            {
                HeartBeatMarkInfo item = new HeartBeatMarkInfo();
                item.doDecode(DataIn);
                m_HeartBeatMarkInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateHeartBeatMark();
        }
    }
}

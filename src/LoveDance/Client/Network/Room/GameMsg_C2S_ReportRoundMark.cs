/*
 * Builds the report of one round's mark. It writes the round number, key rank, the mark as a uint,
 * a ushort-counted list of round ranks, an MD5 string and the room type, in that exact order.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    public class GameMsg_C2S_ReportRoundMark : GameMsgBase
    {
        public byte m_nRound = 0;
        public byte m_nKeyRank = 0;
        public uint m_nMark = 0;
        public List<byte> m_lstRoundRank = new List<byte>();
        public string m_strMD5Code = string.Empty;
        public byte m_nRoomType = 0;

        public GameMsg_C2S_ReportRoundMark()
            : base((int)GameMsgType.MSG_C2S_ReportRoundMark)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRound);
            DataOut.PutByte(m_nKeyRank);
            DataOut.PutUInt(m_nMark);
            // The count is cast to ushort, so a list of 65536 entries would send a count of 0
            // while all of its bytes are still written.
            DataOut.PutUShort((ushort)m_lstRoundRank.Count);
            for (int n = 0; n < m_lstRoundRank.Count; n++)
            {
                DataOut.PutByte(m_lstRoundRank[n]);
            }
            DataOut.PutPerfixString(m_strMD5Code);
            DataOut.PutByte(m_nRoomType);

            return true;
        }
    }
}

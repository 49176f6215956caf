/*
 * Decodes the end-of-song results. Each per-seat array carries its own ushort count, so arrays can
 * differ in length and must be read strictly in the declared order. GetUIntArray and
 * GetUShortArray each read one such count and then that many values, while the two byte arrays use
 * GetBytes with the count read first. After the team marks comes a list of HeartBeatMarkInfo
 * records decoded one by one.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The song of the room ended: per dancer seat its place, grade (a RoomDanceGrade), mark,
    /// experience and hit counts; the mark of each team (indexed by RoomTeamColor); the heart-beat
    /// team marks. Each array is a ushort count and its items.
    /// </summary>
    public class GameMsg_S2C_EndRoomSuc : GameMsgBase
    {
        public byte[] m_szDancerPlace = new byte[0];
        public byte[] m_szDancerGrade = new byte[0];
        public uint[] m_szDancerMark = new uint[0];
        public uint[] m_szDancerExp = new uint[0];
        public ushort[] m_szDancerPerfect = new ushort[0];
        public ushort[] m_szDancerCool = new ushort[0];
        public ushort[] m_szDancerGood = new ushort[0];
        public ushort[] m_szDancerBad = new ushort[0];
        public ushort[] m_szDancerMiss = new ushort[0];
        public ushort[] m_szDancerSpecial = new ushort[0];
        public uint[] m_szDanceTeamMark = new uint[0];
        public List<HeartBeatMarkInfo> m_HeartBeatMarkInfo = new List<HeartBeatMarkInfo>();

        public GameMsg_S2C_EndRoomSuc()
            : base((int)GameMsgType.MSG_S2C_EndRoomSuc)
        {
        }

        /// <summary>
        /// Reads a ushort length, then that many uints; a length of 0 yields an empty array. For
        /// example, a count of 2 followed by 10 and 20 gives {10, 20}.
        /// </summary>
        static uint[] GetUIntArray(NetReadBuffer DataIn)
        {
            uint[] array = new uint[DataIn.GetUShort()];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = DataIn.GetUInt();
            }
            return array;
        }

        static ushort[] GetUShortArray(NetReadBuffer DataIn)
        {
            ushort[] array = new ushort[DataIn.GetUShort()];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = DataIn.GetUShort();
            }
            return array;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The inner GetUShort runs before GetBytes, so the count is consumed first and then
            // exactly that many bytes are taken.
            m_szDancerPlace = DataIn.GetBytes(DataIn.GetUShort());
            m_szDancerGrade = DataIn.GetBytes(DataIn.GetUShort());
            m_szDancerMark = GetUIntArray(DataIn);
            m_szDancerExp = GetUIntArray(DataIn);
            m_szDancerPerfect = GetUShortArray(DataIn);
            m_szDancerCool = GetUShortArray(DataIn);
            m_szDancerGood = GetUShortArray(DataIn);
            m_szDancerBad = GetUShortArray(DataIn);
            m_szDancerMiss = GetUShortArray(DataIn);
            m_szDancerSpecial = GetUShortArray(DataIn);
            m_szDanceTeamMark = GetUIntArray(DataIn);
            // The list is cleared before refilling, while the arrays above are replaced outright
            // on every decode.
            m_HeartBeatMarkInfo.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                HeartBeatMarkInfo item = new HeartBeatMarkInfo();
                item.doDecode(DataIn);
                m_HeartBeatMarkInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EndRoomSuc();
        }
    }
}

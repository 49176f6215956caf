/*
 * Reads a message body from a window of a byte array, from a start offset up to offset plus count.
 * Every getter gets its bytes from Take, which checks the window and moves the position forward.
 * Values therefore come out strictly in call order, and a failed read leaves the position
 * unchanged.
 */
using System;
using System.Text;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// Reads a message body: little-endian numbers; a string is a ushort byte count and its UTF-8 bytes.
    /// Reading past the end throws, so that a short body is not taken for zeros.
    /// </summary>
    public class NetReadBuffer
    {
        readonly byte[] m_Data;
        int m_nPos;
        readonly int m_nEnd;

        public NetReadBuffer(byte[] data)
            : this(data, 0, data.Length)
        {
        }

        public NetReadBuffer(byte[] data, int offset, int count)
        {
            m_Data = data;
            m_nPos = offset;
            m_nEnd = offset + count;
        }

        public int Remaining
        {
            get { return m_nEnd - m_nPos; }
        }

        int Take(int n)
        {
            // n is checked against the window's end, not the array's length. For example, with
            // offset 10 and count 6, m_nEnd is 16, so a 4-byte read at position 14 throws.
            if (n < 0 || m_nPos + n > m_nEnd)
            {
                throw new IndexOutOfRangeException("message body too short");
            }
            int at = m_nPos;
            m_nPos += n;
            return at;
        }

        public bool GetBool()
        {
            return m_Data[Take(1)] != 0;
        }

        public byte GetByte()
        {
            return m_Data[Take(1)];
        }

        public short GetShort()
        {
            return BitConverter.ToInt16(m_Data, Take(2));
        }

        public ushort GetUShort()
        {
            return BitConverter.ToUInt16(m_Data, Take(2));
        }

        public int GetInt()
        {
            return BitConverter.ToInt32(m_Data, Take(4));
        }

        public uint GetUInt()
        {
            return BitConverter.ToUInt32(m_Data, Take(4));
        }

        public long GetLong()
        {
            return BitConverter.ToInt64(m_Data, Take(8));
        }

        public ulong GetULong()
        {
            return BitConverter.ToUInt64(m_Data, Take(8));
        }

        public float GetFloat()
        {
            return BitConverter.ToSingle(m_Data, Take(4));
        }

        public string GetPerfixString()
        {
            // The ushort length is consumed even when too few bytes follow it; in that case Take
            // throws and the position stays just past the length.
            int len = GetUShort();
            return Encoding.UTF8.GetString(m_Data, Take(len), len);
        }

        public byte[] GetBytes(int count)
        {
            byte[] bytes = new byte[count];
            Array.Copy(m_Data, Take(count), bytes, 0, count);
            return bytes;
        }
    }
}

/*
 * Collects a message body as a growing byte list that a message's doEncode fills through the Put
 * methods, each appending its value's bytes in BitConverter's order, which is the machine's own.
 * NetworkMgr.Write then reads Length to size the frame and ToArray to copy the body in behind the
 * header.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// Writes a message body in the layout that NetReadBuffer reads.
    /// </summary>
    public class NetWriteBuffer
    {
        /// <summary>
        /// Every Put only appends and nothing ever removes bytes, so one buffer holds exactly one
        /// message body.
        /// </summary>
        readonly List<byte> m_Data = new List<byte>();

        public int Length
        {
            get { return m_Data.Count; }
        }

        public byte[] ToArray()
        {
            return m_Data.ToArray();
        }

        public void PutBool(bool value)
        {
            // One byte: 1 for true, 0 for false.
            m_Data.Add(value ? (byte)1 : (byte)0);
        }

        public void PutByte(byte value)
        {
            m_Data.Add(value);
        }

        public void PutShort(short value)
        {
            // Two bytes, as for PutUShort; PutInt, PutUInt and PutFloat add four, the two long
            // forms eight.
            m_Data.AddRange(BitConverter.GetBytes(value));
        }

        public void PutUShort(ushort value)
        {
            m_Data.AddRange(BitConverter.GetBytes(value));
        }

        public void PutInt(int value)
        {
            m_Data.AddRange(BitConverter.GetBytes(value));
        }

        public void PutUInt(uint value)
        {
            m_Data.AddRange(BitConverter.GetBytes(value));
        }

        public void PutLong(long value)
        {
            m_Data.AddRange(BitConverter.GetBytes(value));
        }

        public void PutULong(ulong value)
        {
            m_Data.AddRange(BitConverter.GetBytes(value));
        }

        public void PutFloat(float value)
        {
            m_Data.AddRange(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// A ushort byte count, then the UTF-8 bytes; null is written as an empty string.
        /// </summary>
        public void PutPerfixString(string value)
        {
            // Example: "ab" encodes to two bytes, so the body gets the count 2 and then those two
            // bytes, four bytes in all.
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            PutUShort((ushort)bytes.Length);
            m_Data.AddRange(bytes);
        }

        public void PutBytes(byte[] bytes)
        {
            m_Data.AddRange(bytes);
        }
    }
}

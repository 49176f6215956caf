/*
 * Encodes the places the VIP window was opened from as a ushort count followed by one byte per
 * place.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// Where the VIP window was opened from since it was last shown.
    /// </summary>
    public class GameMsg_C2S_SendOpenVipFrom : GameMsgBase
    {
        /// <summary>
        /// Sent in the order added; duplicates are sent as they stand.
        /// </summary>
        public List<byte> m_ListOpenVipFrom = new List<byte>();

        public GameMsg_C2S_SendOpenVipFrom()
            : base((int)GameMsgType.MSG_C2S_SendOpenVipFrom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // With three entries, this writes 3 and then three bytes.
            DataOut.PutUShort((ushort)m_ListOpenVipFrom.Count);
            for (int n = 0; n < m_ListOpenVipFrom.Count; n++)
            {
                DataOut.PutByte(m_ListOpenVipFrom[n]);
            }

            return true;
        }
    }
}

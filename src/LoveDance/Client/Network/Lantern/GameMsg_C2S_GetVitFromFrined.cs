/*
 * Encodes the friend ids whose stamina gifts are being accepted: a ushort count, then each id as a
 * uint, in list order. An empty list sends only a count of 0.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// Takes the stamina the listed friends gave.
    /// </summary>
    public class GameMsg_C2S_GetVitFromFrined : GameMsgBase
    {
        public List<uint> m_AcceptIdList = new List<uint>();

        public GameMsg_C2S_GetVitFromFrined()
            : base((int)GameMsgType.MSG_C2S_GetVitFromFrined)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_AcceptIdList.Count);
            for (int n = 0; n < m_AcceptIdList.Count; n++)
            {
                DataOut.PutUInt(m_AcceptIdList[n]);
            }

            return true;
        }
    }
}

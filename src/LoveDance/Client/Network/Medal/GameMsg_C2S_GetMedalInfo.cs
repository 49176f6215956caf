/*
 * Encodes the medal ids to describe as a ushort count, then each id as a 4-byte int in list order.
 * An empty list sends just the zero count, and the count only matches the ids sent while the list
 * holds at most 65535 of them.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// Asks for the descriptions of the medals m_ListIDs (answered by GameMsg_S2C_GetMedalInfo).
    /// </summary>
    public class GameMsg_C2S_GetMedalInfo : GameMsgBase
    {
        public List<int> m_ListIDs = new List<int>();

        public GameMsg_C2S_GetMedalInfo()
            : base((int)GameMsgType.MSG_C2S_GetMedalInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_ListIDs.Count);
            for (int i = 0; i < m_ListIDs.Count; i++)
            {
                DataOut.PutInt(m_ListIDs[i]);
            }

            return true;
        }
    }
}

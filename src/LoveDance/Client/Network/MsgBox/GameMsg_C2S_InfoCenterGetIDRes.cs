/*
 * Encodes the info center ids to fetch as a ushort count, then each id as a uint in list order.
 * The count only matches the ids sent while the list holds at most 65535 of them.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.MsgBox
{
    /// <summary>
    /// Asks for the whole info center entries of these ids.
    /// </summary>
    public class GameMsg_C2S_InfoCenterGetIDRes : GameMsgBase
    {
        public List<uint> m_listIDs = new List<uint>();

        public GameMsg_C2S_InfoCenterGetIDRes()
            : base((int)GameMsgType.MSG_C2S_InfoCenterGetIDRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listIDs.Count);
            for (int i = 0; i < m_listIDs.Count; i++)
            {
                DataOut.PutUInt(m_listIDs[i]);
            }

            return true;
        }
    }
}

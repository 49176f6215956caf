/*
 * Encodes the recipients of a stamina gift as a ushort count followed by each friend id as a uint.
 * This is the same layout GameMsg_C2S_GetVitFromFrined uses for accepted gifts.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// Gives stamina to the listed friends.
    /// </summary>
    public class GameMsg_C2S_GiveVitToFriend : GameMsgBase
    {
        public List<uint> m_SendIdList = new List<uint>();

        public GameMsg_C2S_GiveVitToFriend()
            : base((int)GameMsgType.MSG_C2S_GiveVitToFriend)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_SendIdList.Count);
            for (int n = 0; n < m_SendIdList.Count; n++)
            {
                DataOut.PutUInt(m_SendIdList[n]);
            }

            return true;
        }
    }
}

/*
 * Encodes the friend's id, then a ushort count followed by each good's own encoding, then the
 * text.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mall;

namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// Buys a wished-for good as a gift for the friend m_nFriendRoleID, with the words m_strInfo.
    /// </summary>
    public class GameMsg_C2S_SendFriendDesire : GameMsgBase
    {
        public uint m_nFriendRoleID = 0;
        public List<PeddleGood> m_listGoods = new List<PeddleGood>();
        public string m_strInfo = string.Empty;

        public GameMsg_C2S_SendFriendDesire()
            : base((int)GameMsgType.MSG_C2S_SendFriendDesire)
        {
        }

        /// <summary>
        /// Null goods are dropped here, but m_listGoods is public, so items added to it directly
        /// skip this check.
        /// </summary>
        public void AddGood(PeddleGood good)
        {
            if (good != null)
            {
                m_listGoods.Add(good);
            }
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFriendRoleID);
            // The count is cast to ushort, so the list must hold at most 65535 goods for the count
            // to match the entries written. An empty list writes 0 and goes straight to the text.
            DataOut.PutUShort((ushort)m_listGoods.Count);
            for (int n = 0; n < m_listGoods.Count; n++)
            {
                m_listGoods[n].doEncode(DataOut);
            }
            DataOut.PutPerfixString(m_strInfo);

            return true;
        }
    }
}

/*
 * Decodes a batch of slot updates: it reads the count into m_nCount and then decodes that many
 * RefreshItemInfo records, in order, into m_ListRefreshItemInfo.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// Slots of any columns changed: a ushort count, then each slot as RefreshItemInfo reads it.
    /// </summary>
    public class GameMsg_S2C_BatchRefreshItem : GameMsgBase
    {
        public ushort m_nCount = 0;
        public List<RefreshItemInfo> m_ListRefreshItemInfo = new List<RefreshItemInfo>();

        public GameMsg_S2C_BatchRefreshItem()
            : base((int)GameMsgType.MSG_S2C_BatchRefreshItem)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The list is cleared first, so a reused instance holds only this message's slots.
            // After a full decode, m_nCount equals the list length; for example, a count of 3
            // yields three entries.
            m_ListRefreshItemInfo.Clear();
            m_nCount = DataIn.GetUShort();
            for (int i = 0; i < m_nCount; ++i)
            {
                RefreshItemInfo info = new RefreshItemInfo();
                info.doDecode(DataIn);
                m_ListRefreshItemInfo.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BatchRefreshItem();
        }
    }
}

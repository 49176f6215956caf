/*
 * Decodes a box simulation result as two separately counted arrays, each preceded by its own
 * ushort length. The RewardItemElem records come first, then the ushort counts.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// What opening a box would give: each item with how many times it came (m_ItemCount, same index).
    /// </summary>
    public class GameMsg_S2C_SimulateBoxItem : GameMsgBase
    {
        public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();
        public List<ushort> m_ItemCount = new List<ushort>();

        public GameMsg_S2C_SimulateBoxItem()
            : base((int)GameMsgType.MSG_S2C_SimulateBoxItem)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ItemList.Clear();
            ushort itemListCount = DataIn.GetUShort();
            for (int i = 0; i < itemListCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_ItemList.Add(item);
            }
            // The counts array carries its own length on the wire. Pairing items with counts by
            // index relies on the two lengths agreeing; for example, 3 items should come with 3
            // counts.
            m_ItemCount.Clear();
            ushort itemCountCount = DataIn.GetUShort();
            for (int i = 0; i < itemCountCount; i++)
            {
                m_ItemCount.Add(DataIn.GetUShort());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SimulateBoxItem();
        }
    }
}

/*
 * Decodes a box-opening result: a uint item type id, an int count, then a ushort count and that
 * many RewardItemElem records decoded in place from the buffer.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_Count boxes of item m_typeID were opened, giving these items.
    /// </summary>
    public class GameMSG_S2C_OpenBoxResult : GameMsgBase
    {
        public uint m_typeID = 0;
        public int m_Count = 0;
        public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();

        public GameMSG_S2C_OpenBoxResult()
            : base((int)GameMsgType.MSG_S2C_OpenBoxResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_typeID = DataIn.GetUInt();
            m_Count = DataIn.GetInt();
            // The list is cleared so a reused instance holds only this result; a list count of 3
            // reads three RewardItemElem records and leaves three entries.
            m_ItemList.Clear();
            ushort itemListCount = DataIn.GetUShort();
            for (int i = 0; i < itemListCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_ItemList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OpenBoxResult();
        }
    }
}

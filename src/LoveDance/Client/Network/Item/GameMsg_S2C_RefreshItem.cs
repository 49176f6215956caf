using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// Slots of one column changed: the column, the item type concerned, then a ushort count of
    /// items as CItemBase.Decode reads them (an emptied slot has type 0), by slot index.
    /// </summary>
    public class GameMsg_S2C_RefreshItem : GameMsgBase
    {
        public ushort nColumn = 0;
        public uint nItemType = 0;
        public Dictionary<ushort, CItemBase> nDicItems = new Dictionary<ushort, CItemBase>();

        public GameMsg_S2C_RefreshItem()
            : base((int)GameMsgType.MSG_S2C_RefreshItem)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nColumn = DataIn.GetUShort();
            nItemType = DataIn.GetUInt();
            nDicItems.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                CItemBase item = CItemBase.Decode(DataIn);
                nDicItems[item.m_nIndex] = item;
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshItem();
        }
    }
}

using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// An item the role holds: its table entry, where it lies (column and index) and how many.
    /// An empty slot has no table entry.
    /// </summary>
    public class CItemBase
    {
        public CItemInfo m_ItemInfo = null;
        public ushort m_nColumn = 0;
        public ushort m_nIndex = 0;
        public ushort m_nCount = 0;
        /// <summary>
        /// Seconds of use left; 0 or less: for ever.
        /// </summary>
        public int m_nMatune = 0;

        public CItemInfo ItemInfo
        {
            get { return m_ItemInfo; }
        }

        public ushort Count
        {
            get { return m_nCount; }
        }

        public int Matune
        {
            get { return m_nMatune; }
        }

        /// <summary>
        /// An equipment gets a CEquipItem, anything else a CItemBase; null without a table entry.
        /// </summary>
        public static CItemBase CreateItem(CItemInfo itemInfo)
        {
            if (itemInfo == null)
            {
                return null;
            }
            CItemBase item = itemInfo.IsEquip() ? new CEquipItem() : new CItemBase();
            item.m_ItemInfo = itemInfo;
            item.m_nCount = 1;
            item.m_nMatune = itemInfo.m_nMatune;
            return item;
        }

        /// <summary>
        /// Column, index, item type (0: empty slot), count and matune; an equipment adds its effect.
        /// </summary>
        public static CItemBase Decode(NetReadBuffer DataIn)
        {
            ushort column = DataIn.GetUShort();
            ushort index = DataIn.GetUShort();
            uint type = DataIn.GetUInt();
            ushort count = DataIn.GetUShort();
            int matune = DataIn.GetInt();
            CItemBase item = CreateItem(ItemDataMgr.GetByID(type)) ?? new CItemBase();
            item.m_nColumn = column;
            item.m_nIndex = index;
            item.m_nCount = count;
            item.m_nMatune = matune;
            CEquipItem equip = item as CEquipItem;
            if (equip != null)
            {
                equip.m_EffectId = DataIn.GetUInt();
            }
            return item;
        }

        public bool IsValid()
        {
            return m_ItemInfo != null && m_nCount > 0;
        }

        public bool IsEquip()
        {
            return m_ItemInfo != null && m_ItemInfo.IsEquip();
        }

        public bool IsExpandable()
        {
            return m_ItemInfo != null && m_ItemInfo.IsExpandable();
        }

        public bool IsCloth()
        {
            return m_ItemInfo != null && m_ItemInfo.IsCloth();
        }

        public bool IsBadge()
        {
            return m_ItemInfo != null && m_ItemInfo.IsBadge();
        }

        public bool IsVehicle()
        {
            return m_ItemInfo != null && m_ItemInfo.IsVehicle();
        }

        public bool IsWeddingRing()
        {
            return m_ItemInfo != null && m_ItemInfo.IsWeddingRing();
        }
    }
}

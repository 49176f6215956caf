/*
 * Keeps a role's items in one list per column, where a list's position is the slot, together with
 * per-suit cloth effect progress. SerializeItem reads a server buffer and sends every decoded item
 * through SetItem, which pads a column with empty placeholder items up to the slot it fills. The
 * lookups by type scan every column and skip slots that fail IsValid. The equipment getters read
 * the cloth columns at the position given by ItemCloth_Type. InitItemList wipes all items, while
 * SerializeItem only overwrites the slots it receives.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;

namespace LoveDance.Client.Logic.Role
{
    /// <summary>
    /// The items of a role by column; a column's list index is the slot index, and a slot without an
    /// item holds an empty CItemBase. Equipped clothes lie in ItemPlayerColumn_ClothCapsule at their
    /// ItemCloth_Type, default clothes in ItemPlayerColumn_DefaultCloth.
    /// </summary>
    public class PlayerItem
    {
        /// <summary>
        /// Keeps list[i] at slot i, because SetItem fills any gap with an empty item whose m_nIndex
        /// is its own position.
        /// </summary>
        protected Dictionary<Item_Column, List<CItemBase>> m_Columns = new Dictionary<Item_Column, List<CItemBase>>();
        /// <summary>
        /// Keyed by suit id, like m_ColorProgress below, and filled only by SerializeItem, which
        /// clears both on every call.
        /// </summary>
        protected Dictionary<uint, ClothEffectHandbookProgress> m_HandbookProgress = new Dictionary<uint, ClothEffectHandbookProgress>();
        protected Dictionary<uint, ClothEffectSevenColorProgress> m_ColorProgress = new Dictionary<uint, ClothEffectSevenColorProgress>();

        /// <summary>
        /// Empties every column; the badge column gets the open badge slots.
        /// </summary>
        public void InitItemList(int badgeGridNum)
        {
            m_Columns.Clear();
            // Steps the enum's underlying integer, so every value from the first column up to, but
            // not including, ItemColumn_MaxNumber gets an empty list.
            for (Item_Column c = Item_Column.ItemBagColumn_ClothCapsule; c < Item_Column.ItemColumn_MaxNumber; ++c)
            {
                m_Columns[c] = new List<CItemBase>();
            }
            // With badgeGridNum 3, slots 0, 1 and 2 get empty items and the badge list has Count
            // 3. With 0 or less it stays empty.
            for (ushort i = 0; i < badgeGridNum; ++i)
            {
                SetItem(new CItemBase() { m_nColumn = (ushort)Item_Column.ItemPlayerColumn_Badge, m_nIndex = i });
            }
        }

        /// <summary>
        /// A ushort count of items, each as CItemBase.Decode reads it; then a ushort count of cloth
        /// effect suits, each its id, handbook progress and the progress of the seven colours (ushorts).
        /// </summary>
        public void SerializeItem(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return;
            }
            // Items are not cleared first, so a slot the message leaves out keeps the item it held
            // before.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                SetItem(CItemBase.Decode(DataIn));
            }
            // Clearing first means a suit missing from this message afterwards reads as the
            // zero-progress fallback of the getters.
            m_HandbookProgress.Clear();
            m_ColorProgress.Clear();
            ushort suitCount = DataIn.GetUShort();
            for (int i = 0; i < suitCount; ++i)
            {
                uint suitId = DataIn.GetUInt();
                m_HandbookProgress[suitId] = new ClothEffectHandbookProgress() { m_SuitID = suitId, m_CompleteProgress = DataIn.GetUShort() };
                ClothEffectSevenColorProgress color = new ClothEffectSevenColorProgress() { m_SuitID = suitId };
                for (int c = 0; c < ClothEffectSevenColorProgress.ColorCount; ++c)
                {
                    color.m_ColorProgress[c] = DataIn.GetUShort();
                }
                m_ColorProgress[suitId] = color;
            }
        }

        /// <summary>
        /// The role's handbook progress on the suit; 0 for a suit it has nothing of.
        /// </summary>
        public ClothEffectHandbookProgress GetClothEffectHandbookcProgress(uint suitId)
        {
            ClothEffectHandbookProgress progress;
            // The fallback is a new object that is never stored, so any change made to it is lost.
            return m_HandbookProgress.TryGetValue(suitId, out progress) ? progress : new ClothEffectHandbookProgress() { m_SuitID = suitId };
        }

        public ClothEffectSevenColorProgress GetClothEffectSevenColorProgress(uint suitId)
        {
            ClothEffectSevenColorProgress progress;
            return m_ColorProgress.TryGetValue(suitId, out progress) ? progress : new ClothEffectSevenColorProgress() { m_SuitID = suitId };
        }

        /// <summary>
        /// Puts the item in its slot, replacing what lay there.
        /// </summary>
        public void SetItem(CItemBase item)
        {
            List<CItemBase> list;
            // A column not yet seen, even one outside the enum range InitItemList covers, gets a
            // new stored list.
            if (!m_Columns.TryGetValue((Item_Column)item.m_nColumn, out list))
            {
                list = new List<CItemBase>();
                m_Columns[(Item_Column)item.m_nColumn] = list;
            }
            // For a list of Count 2 and m_nIndex 5, placeholders are added at 2, 3, 4 and 5, and
            // the item then overwrites slot 5.
            while (list.Count <= item.m_nIndex)
            {
                list.Add(new CItemBase() { m_nColumn = item.m_nColumn, m_nIndex = (ushort)list.Count });
            }
            list[item.m_nIndex] = item;
        }

        public List<CItemBase> GetItemList(Item_Column column)
        {
            List<CItemBase> list;
            // Returns the stored list itself, so a caller's changes to it change the role's items.
            // An unknown column is created empty and stored.
            if (!m_Columns.TryGetValue(column, out list))
            {
                list = new List<CItemBase>();
                m_Columns[column] = list;
            }
            return list;
        }

        public CItemBase GetItemByPos(Item_Column column, int index)
        {
            List<CItemBase> list = GetItemList(column);
            // A negative or too-large index gives null instead of throwing.
            return index >= 0 && index < list.Count ? list[index] : null;
        }

        public CItemBase GetItemByType(uint itemType)
        {
            // Gives the first valid match in the dictionary's enumeration order when several slots
            // hold the type.
            foreach (List<CItemBase> list in m_Columns.Values)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    // IsValid is tested first, so ItemInfo is only read for real items and never
                    // for placeholders.
                    if (list[i].IsValid() && list[i].ItemInfo.m_nType == itemType)
                    {
                        return list[i];
                    }
                }
            }
            return null;
        }

        public uint GetAllItemTotalCount(uint itemType)
        {
            uint total = 0;
            foreach (List<CItemBase> list in m_Columns.Values)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    if (list[i].IsValid() && list[i].ItemInfo.m_nType == itemType)
                    {
                        // Adds the stack counts of every valid slot of the type across all
                        // columns, for example 3 and 2 give 5.
                        total += list[i].m_nCount;
                    }
                }
            }
            return total;
        }

        public ushort GetItemColumn(uint itemType)
        {
            CItemBase item = GetItemByType(itemType);
            // Gives 0 when no valid item of the type is held.
            return item != null ? item.m_nColumn : (ushort)0;
        }

        public ushort GetItemSlot(uint itemType)
        {
            CItemBase item = GetItemByType(itemType);
            return item != null ? item.m_nIndex : (ushort)0;
        }

        /// <summary>
        /// The cloth worn in the slot; null when the slot is bare.
        /// </summary>
        public CEquipItem GetCurrentEquip(ItemCloth_Type clothType)
        {
            // The cast gives null when the slot is out of range or holds something other than a
            // CEquipItem.
            CEquipItem equip = GetItemByPos(Item_Column.ItemPlayerColumn_ClothCapsule, (int)clothType) as CEquipItem;
            return equip != null && equip.IsValid() ? equip : null;
        }

        public CEquipItem GetDefaultEquip(ItemCloth_Type clothType)
        {
            CEquipItem equip = GetItemByPos(Item_Column.ItemPlayerColumn_DefaultCloth, (int)clothType) as CEquipItem;
            return equip != null && equip.IsValid() ? equip : null;
        }

        /// <summary>
        /// What the slot shows: the worn cloth, else the default one.
        /// </summary>
        public CEquipItem GetRelatedEquip(ItemCloth_Type clothType)
        {
            return GetCurrentEquip(clothType) ?? GetDefaultEquip(clothType);
        }

        public bool HasTransformCloth()
        {
            // Placeholders fail IsValid, so an empty or padded column gives false.
            return GetItemList(Item_Column.ItemPlayerColumn_ClothTransform).Exists(item => item.IsValid());
        }

        public List<CItemBase> GetVehicleList()
        {
            return FindAll(item => item.IsVehicle());
        }

        public List<CItemBase> GetPetEggList()
        {
            // FindAll tests IsValid before this match, so ItemInfo is only read on real items.
            return FindAll(item => item.ItemInfo.IsPetEggExpandable());
        }

        private List<CItemBase> FindAll(System.Predicate<CItemBase> match)
        {
            List<CItemBase> result = new List<CItemBase>();
            foreach (List<CItemBase> list in m_Columns.Values)
            {
                result.AddRange(list.FindAll(item => item.IsValid() && match(item)));
            }
            return result;
        }
    }
}

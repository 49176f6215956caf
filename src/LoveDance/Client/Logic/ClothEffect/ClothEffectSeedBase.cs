/*
 * Gathers candidate items for a cloth effect screen from the role's items. Each public list runs
 * Find with its own predicate, and every item must also be valid and pass the subclass's
 * CheckItem.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Network.Item;

namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// The role's clothes (in the bag and worn) and seals that pass CheckItem.
    /// </summary>
    public abstract class ClothEffectSeedBase : IClothEffectSeed
    {
        /// <summary>
        /// The role's items are kept from construction, and every search reads their current state.
        /// </summary>
        protected PlayerItem m_RoleItem;

        protected ClothEffectSeedBase(PlayerItem roleItem)
        {
            m_RoleItem = roleItem;
        }

        public abstract bool CheckItem(CItemBase item);

        private List<CItemBase> Find(System.Predicate<CItemBase> match)
        {
            List<CItemBase> result = new List<CItemBase>();
            // Results keep the order of these three columns and, within each, the column's own
            // list order.
            Item_Column[] columns = { Item_Column.ItemPlayerColumn_ClothCapsule, Item_Column.ItemBagColumn_ClothCapsule, Item_Column.ItemBagColumn_Expandable };
            for (int i = 0; i < columns.Length; ++i)
            {
                result.AddRange(m_RoleItem.GetItemList(columns[i]).FindAll(item => item.IsValid() && match(item) && CheckItem(item)));
            }
            return result;
        }

        public List<CItemBase> GetClothList()
        {
            return Find(item => item.IsCloth());
        }

        public List<CItemBase> GetClothListByType(ItemCloth_Type clothType)
        {
            // The item's cloth position is compared with the integer value of clothType.
            return Find(item => item.IsCloth() && item.ItemInfo.GetClothPos() == (int)clothType);
        }

        public List<CItemBase> GetSealList()
        {
            return Find(item => item.ItemInfo.IsEffectSealExpandable());
        }
    }
}

/*
 * Item storage columns for bag and player, indexed from 0, plus alias names for some of the same
 * columns.
 */
namespace LoveDance.Client.Common
{
    public enum Item_Column
    {
        /// <summary>
        /// 0 - 1 gives -1, one below the first real column.
        /// </summary>
        ItemColumn_Begin = 0 - 1,
        ItemBagColumn_ClothCapsule = 0,
        ItemBagColumn_Expandable,
        ItemBagColumn_Badge,
        ItemBagColumn_Storage,
        ItemPlayerColumn_Badge,
        ItemPlayerColumn_ClothCapsule,
        ItemPlayerColumn_DefaultCloth,
        ItemPlayerColumn_ClothTransform,
        ItemPlayerColumn_WeddingRing,
        /// <summary>
        /// MaxNumber is 9, counting the columns 0 to 8.
        /// </summary>
        ItemColumn_MaxNumber,
        /// <summary>
        /// These aliases reuse values (Cloth 0, Normal 1, BadgeBox 2, Equip 5), so they add no
        /// column and leave MaxNumber unchanged.
        /// </summary>
        ItemBagColumn_Cloth = ItemBagColumn_ClothCapsule,
        ItemPlayerColumn_Normal = ItemBagColumn_Expandable,
        ItemPlayerColumn_BadgeBox = ItemBagColumn_Badge,
        ItemPlayerColumn_Equip = ItemPlayerColumn_ClothCapsule,
    }
}

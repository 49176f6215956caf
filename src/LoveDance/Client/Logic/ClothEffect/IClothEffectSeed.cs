using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Item;

namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// What a cloth effect screen lets the player pick from the role's items.
    /// </summary>
    public interface IClothEffectSeed
    {
        List<CItemBase> GetClothList();
        List<CItemBase> GetClothListByType(ItemCloth_Type clothType);
        List<CItemBase> GetSealList();
        /// <summary>
        /// Whether the item can be picked here.
        /// </summary>
        bool CheckItem(CItemBase item);
    }
}

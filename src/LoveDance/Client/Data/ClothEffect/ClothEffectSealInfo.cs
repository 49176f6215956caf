using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.ClothEffect;

namespace LoveDance.Client.Data.ClothEffect
{
    /// <summary>
    /// A seal item (a row of res/Data/ClothEffectSeal.txt): put on a cloth, it gives the cloth the
    /// effect of its suit and level made for the cloth's slot.
    /// </summary>
    public class ClothEffectSealInfo
    {
        public uint m_ItemType = 0;
        public ushort m_Level = 0;
        public uint m_SuitID = 0;
        /// <summary>
        /// The kind of cloth the seal goes on.
        /// </summary>
        public ClothEffectFilter m_ClothType = ClothEffectFilter.Seal;
        public Dictionary<ItemCloth_Type, uint> m_DicEffectId = new Dictionary<ItemCloth_Type, uint>();

        public ushort Level
        {
            get { return m_Level; }
        }

        public uint SuitID
        {
            get { return m_SuitID; }
        }

        public ClothEffectFilter ClothType
        {
            get { return m_ClothType; }
        }

        /// <summary>
        /// The effect the seal gives a cloth of the slot; 0 when it fits no such cloth.
        /// </summary>
        public uint GetEffectId(ItemCloth_Type clothType)
        {
            uint effectId;
            return m_DicEffectId.TryGetValue(clothType, out effectId) ? effectId : 0;
        }
    }
}

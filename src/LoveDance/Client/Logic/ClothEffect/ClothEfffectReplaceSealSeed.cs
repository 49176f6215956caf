/*
 * Filters candidates for replacing the effect of one cloth slot. An item passes when the seal
 * table gives it an effect for that slot and that effect differs from m_PreEffectId.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Network.Item;

namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// The seals that give a cloth of the slot an effect other than the one it has.
    /// </summary>
    public class ClothEfffectReplaceSealSeed : ClothEffectSeedBase
    {
        private ItemCloth_Type m_ClothType;
        private uint m_PreEffectId;

        public ClothEfffectReplaceSealSeed(PlayerItem roleItem, ItemCloth_Type clothType, uint preEffectId)
            : base(roleItem)
        {
            m_ClothType = clothType;
            m_PreEffectId = preEffectId;
        }

        public override bool CheckItem(CItemBase item)
        {
            ClothEffectSealInfo seal = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(item.ItemInfo.m_nType);
            // Items without a seal row, or whose seal has no effect for the slot, get 0 and are
            // rejected.
            uint effectId = seal != null ? seal.GetEffectId(m_ClothType) : 0;
            return effectId != 0 && effectId != m_PreEffectId;
        }
    }
}

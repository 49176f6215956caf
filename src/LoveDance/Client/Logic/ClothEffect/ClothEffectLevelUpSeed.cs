/*
 * Keeps only equipment items that are clothes and whose effect id has a level-up entry in the
 * static data. ParseClothEffectData creates such an entry only for effects with a non-zero next
 * effect.
 */
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Network.Item;

namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// Level-up: the clothes whose effect has a next level.
    /// </summary>
    public class ClothEffectLevelUpSeed : ClothEffectSeedBase
    {
        public ClothEffectLevelUpSeed(PlayerItem roleItem)
            : base(roleItem)
        {
        }

        public override bool CheckItem(CItemBase item)
        {
            CEquipItem equip = item as CEquipItem;
            return equip != null && equip.IsCloth() && EffectInfoMgr.m_ClothEffectStaticDataMgr.GetLevelUpInfo(equip.m_EffectId) != null;
        }
    }
}

using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Network.Item;

namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// Replace: any cloth may take a seal; seals are listed all.
    /// </summary>
    public class ClothEffectReplaceSeed : ClothEffectSeedBase
    {
        public ClothEffectReplaceSeed(PlayerItem roleItem)
            : base(roleItem)
        {
        }

        public override bool CheckItem(CItemBase item)
        {
            return item.IsCloth() || EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(item.ItemInfo.m_nType) != null;
        }
    }
}

/*
 * Groups the effects of one suit under their level in a SortedDictionary. Iteration therefore runs
 * from the lowest level up, and effects of the same level stay in load order.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.ClothEffect;

namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// The effects of one suit by level, lowest level first.
    /// </summary>
    public class ClothEffectSuitMgr
    {
        public uint m_SuitID = 0;
        public SortedDictionary<ushort, List<ClothEffectInfo>> DicClothEffectInfo = new SortedDictionary<ushort, List<ClothEffectInfo>>();

        public void AddEffect(ClothEffectInfo info)
        {
            List<ClothEffectInfo> list;
            if (!DicClothEffectInfo.TryGetValue(info.m_Level, out list))
            {
                list = new List<ClothEffectInfo>();
                DicClothEffectInfo.Add(info.m_Level, list);
            }
            list.Add(info);
        }
    }
}

using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Data.ClothEffect
{
    /// <summary>
    /// What a level-up costs: items and an amount of one currency (a Money_Type).
    /// </summary>
    public class ClothEffectLevelUpCostInfo
    {
        public List<RewardItemElem> m_ListLevelCostItem = new List<RewardItemElem>();
        public int m_LevelCostMoneyType = 0;
        public uint m_LevelCostMoneyNum = 0;
    }
}

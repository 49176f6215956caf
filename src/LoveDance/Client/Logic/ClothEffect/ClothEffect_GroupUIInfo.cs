using System.Collections.Generic;
using LoveDance.Client.Data.ClothEffect;

namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// Worn cloth effects of one suit, shown together as the suit's group.
    /// </summary>
    public class ClothEffect_GroupUIInfo
    {
        public ClothEffectSuitInfo m_SuitInfo = null;
        public List<ClothEffectInfo> m_ListEffect = new List<ClothEffectInfo>();
    }
}

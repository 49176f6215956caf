namespace LoveDance.Client.Data.ClothEffect
{
    /// <summary>
    /// How an effect levels up: the next effect and its cost, the discounted cost once the suit's
    /// handbook is complete.
    /// </summary>
    public class ClothEffectLevelUpInfo
    {
        public uint m_EffectID = 0;
        public ushort m_Level = 0;
        public uint m_NextLevelEffectId = 0;
        public ClothEffectLevelUpCostInfo m_LevelUpCostInfo = new ClothEffectLevelUpCostInfo();
        public ClothEffectLevelUpCostInfo m_DiscountsLevelUpCostInfo = new ClothEffectLevelUpCostInfo();
    }
}

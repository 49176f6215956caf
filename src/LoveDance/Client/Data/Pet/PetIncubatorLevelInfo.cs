namespace LoveDance.Client.Data.Pet
{
    /// <summary>
    /// A level of the incubator and what raising it to the next level costs.
    /// </summary>
    public class PetIncubatorLevelInfo
    {
        public ushort m_nLevel = 0;
        public byte m_nMoneyType = 0;
        public uint m_nPayValue = 0;
    }
}
